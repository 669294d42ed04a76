/*
 * While the player touches the trigger on the side that CompareX allows for transform.right,
 * onTimer is refilled to onTimerMax. While the timer is above zero, Update fires volleys of arrows
 * set to move in direction -1.
 */
using UnityEngine;

public class PekoArrowSpawner : MonoBehaviour {

	public float spawnInterval;
	public float volleyInterval;
	public int volleyNum;

	public GameObject arrowPrefab;
	public float nextSpawn;

	public float onTimer;
	public float onTimerMax;

	// Use this for initialization
    public void Start() {

	}

    public void Update() {
        if (onTimer > 0) {
            onTimer -= Time.deltaTime;
            if (nextSpawn <= 0) {
                // The whole volley is created in the same frame.
                for (int i = 0; i < volleyNum; i++) {
                    GameObject newArrow = Instantiate(arrowPrefab);
                    ArrowScript arrowScript = newArrow.GetComponent<ArrowScript>();
                    arrowScript.dir = -1;
                    // Index 0 gets offset -0.3, index 1 gets -0.15 with sine 2, and every later
                    // index gets 0.3 with sine 1.
                    arrowScript.sine = i == 1 ? 2 : 1;
                    arrowScript.offset = i == 0 ? -0.3f : i == 1 ? -0.15f : 0.3f;

                    // Each pass overwrites nextSpawn, so after the full loop it holds
                    // spawnInterval.
                    nextSpawn = i == volleyNum - 1 ? spawnInterval : volleyInterval;
                }
            }
            else {
                nextSpawn -= Time.deltaTime;
            }
        }
	}

	public void OnTriggerStay2D(Collider2D collision) {
        Debug.Log(Tools.CompareX(transform.position.x, collision.transform.position.x, transform.right));
		if (collision.tag == "Player" && Tools.CompareX(transform.position.x, collision.transform.position.x, transform.right)) {
            onTimer = onTimerMax;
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
