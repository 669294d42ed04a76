using UnityEngine;

public class ParallaxScript : MonoBehaviour {

	public float parallaxFactor;

	public Vector3 startPos;

	// Use this for initialization
    public void Start() {
		// Caches the layer's own position at start, so the camera offset is added to where it
		// began.
		startPos = transform.position;
	}

    public void Update() {
		if (!MainScript.paused) {
			// With a factor of 0.5, a camera moving 10 units shifts this layer 5 units. Frozen
			// while paused.
			transform.position = new Vector3(startPos.x + (Camera.main.transform.position.x * parallaxFactor), startPos.y + (Camera.main.transform.position.y * parallaxFactor), transform.position.z);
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
