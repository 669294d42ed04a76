/*
 * Plays the AudioSource's assigned clip once at Start and destroys the GameObject after the clip's
 * length in seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayAudioClip : MonoBehaviour {

    public AudioSource aSource;

	// Use this for initialization
    public void Start() {
		PlayClip();
	}

	public void PlayClip() {
        aSource.PlayOneShot(aSource.clip);
		// Each call starts its own timer, so the object is destroyed one clip length after the
		// first call.
		StartCoroutine(WaitForClipEnd());
	}

	IEnumerator WaitForClipEnd() {
		yield return new WaitForSeconds(aSource.clip.length);

		Destroy(gameObject);
	}

    public void Awake() {
        aSource = gameObject.GetComponent<AudioSource>();
	}

    public void OnDestroy() {

	}

    public void Update() {

	}

    public void OnEnable() {

	}

    public void OnDisable() {

	}
}
