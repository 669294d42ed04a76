/*
 * Turns particle emission off while the player is farther than distance and restores the rate
 * captured at Start otherwise.
 */
using UnityEngine;

public class ParticleDistanceLimiter : MonoBehaviour {

	public float distance;

	public ParticleSystem part;
	public float startRate;

	// Use this for initialization
    public void Start() {
		part = GetComponent<ParticleSystem>();
		startRate = part.emission.rateOverTime.constant;
	}

    public void Update() {
		var emission = part.emission;
		// With no player present, emission keeps whatever rate it last had.
		if (PlayerScript.player != null) {
			if (Vector3.Distance(PlayerScript.player.transform.position, transform.position) > distance) {
				emission.rateOverTime = 0;
			}
			else {
				emission.rateOverTime = startRate;
			}
		}
	}

    public void Awake() {

	}

    public void OnDestroy() {

	}

    public void OnEnable() {

	}

    public void OnDisable() {

	}
}
