/*
 * Runs a one-shot platform sequence. When the linked PlatformScript raises getOkayuPlatform,
 * Activate hides that platform, clears the music source's clip and starts a coroutine. The
 * coroutine waits 2.75 s, plays "BeginOut", waits 2 s more and calls ResetPlatform. While active,
 * Update ties the music volume to the quad material's _CutOff and counts time while exactly one
 * "Okayu"-tagged object exists. ResetPlatform is also bound to Observer.ResetCheckpoint; it
 * restores the platform, the material values, the scale and the flags, and finds the tagged
 * objects again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OkayuPlatformScript : MonoBehaviour {

	public float okayuSpeed;

	public GameObject okayu;

	public GameObject platform;
	public GameObject platformQuad;

	public Transform colliderStart;
	public Transform okayuStart;

	public GameObject colliderEmpty;

	public Vector3 quadStart;
	public Vector3 quadScale = Vector3.one;

	public Renderer rend;
	public Material quadMat;

	public Animator anim;

	public float texOffset;
	public float texOffsetSpeed;

	public bool active = false;

	public float ended;
	public float endedMax = 3;

	/// <summary>
	/// Runs 4.75 s in all from Activate to the reset, unless ResetPlatform stops it sooner.
	/// </summary>
	IEnumerator DissolveBeginOut() {
		yield return new WaitForSeconds(2.75f);
		anim.Play("BeginOut");
		yield return new WaitForSeconds(2f);
		ResetPlatform();
	}


    public void Activate() {
		// Repeated events during a run are ignored, so only one coroutine runs per activation.
		if (!active) {
			MusicLooper.looper.aSource.clip = null;
			MusicLooper.looper.aSource.volume = 1;
			platform.SetActive(false);
		
			active = true;
			// Started by name, because StopCoroutine(string) in ResetPlatform can only stop
			// coroutines started this way.
			StartCoroutine("DissolveBeginOut");
		}
	}

	public void ResetPlatform() {
		// A reset before the dissolve ends stops it, so it cannot reset a later run.
		StopCoroutine("DissolveBeginOut");
		platform.SetActive(true);
		platform.GetComponent<PlatformScript>().rend.material.SetInt("_IsLocked", 0);
		// Moves the collider object to 10000 on every axis, out of the play area.
		GameObject.FindGameObjectWithTag("ColliderEmpty").transform.position = Vector3.one * 10000;

		okayu = GameObject.FindGameObjectWithTag("Turret1");

		anim.Play("Idle", 0, 0);
		texOffset = 0;
		quadMat.SetFloat("_CutOff", 1);
		quadMat.SetFloat("_EdgeWidth", 2);
		quadMat.SetFloat("_Fade1", 0);
		quadMat.SetFloat("_Intensity", 1);
		quadMat.SetFloat("_SettingIntensity", 0);
		quadMat.SetTextureOffset("_MainTex", new Vector2(0, 0));

		transform.localScale = quadScale;

		active = false;
		ended = 0;

		colliderEmpty = GameObject.FindGameObjectWithTag("ColliderEmpty");

		okayuStart = GameObject.FindGameObjectWithTag("Turret1").transform;
		colliderStart = GameObject.FindGameObjectWithTag("ColliderEmpty").transform;
	}

	// Use this for initialization
    public void Start() {
		rend = platformQuad.GetComponent<Renderer>();

		quadMat = platformQuad.GetComponent<MeshRenderer>().material;

		anim = gameObject.GetComponent<Animator>();
	}

    public void Update() {
		// The timer only pauses while the count differs from one; it is not cleared. With endedMax
		// 3, three such seconds in total trigger a reset.
		if (active && GameObject.FindGameObjectsWithTag("Okayu").Length == 1) {
			ended += Time.deltaTime;
			if (ended >= endedMax) {
				ResetPlatform();
			}
		}

		if (active) {
			// The volume copies _CutOff directly; for example, a value of 0.4 gives volume 0.4.
			MusicLooper.looper.aSource.volume = quadMat.GetFloat("_CutOff");
		}
	}

	public void Awake() {
		// Paired with the removals in OnDestroy and OnDisable, so a destroyed or disabled object
		// gets no events.
		platform.GetComponent<PlatformScript>().getOkayuPlatform += Activate;
		Observer.ResetCheckpoint += ResetPlatform;
	}

	public void OnDestroy() {
		platform.GetComponent<PlatformScript>().getOkayuPlatform -= Activate;
		Observer.ResetCheckpoint -= ResetPlatform;
	}

	public void OnEnable() {
		// Awake has already added these handlers, so they are taken off first.
		platform.GetComponent<PlatformScript>().getOkayuPlatform -= Activate;
		Observer.ResetCheckpoint -= ResetPlatform;
		platform.GetComponent<PlatformScript>().getOkayuPlatform += Activate;
		Observer.ResetCheckpoint += ResetPlatform;
	}

	public void OnDisable() {
		platform.GetComponent<PlatformScript>().getOkayuPlatform -= Activate;
		Observer.ResetCheckpoint -= ResetPlatform;
	}
}
