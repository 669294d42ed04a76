/*
 * Eases the camera's x and y toward the player each frame and keeps its own z.
 */
using UnityEngine;

public class OrthCamTracker : MonoBehaviour {

	public Transform player;
	public Rigidbody2D playerRb;

    public float lastReset;

    public float dampMod;

	// Use this for initialization
    public void Start() {
        lastReset = Time.time;
	}

    public void Update() {
		// The lerp factor is 1 - (0.1 × dampMod)^dt. With dampMod 1 and dt 0.016 this is about
		// 0.036 per frame; a larger dampMod follows more slowly.
		transform.position = new Vector3(
			Tools.Damp(transform.position.x, player.position.x, 0.1f * dampMod, Time.deltaTime),
			Tools.Damp(transform.position.y, player.position.y, 0.1f * dampMod, Time.deltaTime),
			transform.position.z
		);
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
