/*
 * Moves a chain of platforms in the mode set by dir. With -1 it spawns a child prefab 10 units
 * left of the spawner every timeInterval seconds and puts it at the head of platforms. The chain
 * then eases so the head settles on the spawner and each later platform settles 2.5 units right of
 * the one before it. With 1 it moves each listed platform at speed toward slots that alternate
 * left and right around targetObject. Any other dir neither spawns nor moves.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlatformSpawner : MonoBehaviour {

	public GameObject platformPrefab;
	public Transform targetObject;
	public float timeInterval;
	public float nextSpawn;

	public float speed;
	public int dir;

	public float maxDist;

	public List<GameObject> platforms;

	// Use this for initialization
    public void Start() {

	}

    public void Update() {
        if (dir == -1) {
            if (nextSpawn <= 0) {
                GameObject newPlatform = Instantiate(platformPrefab);
                newPlatform.transform.parent = transform;
                newPlatform.transform.position = transform.position - Vector3.right * 10;

                nextSpawn = timeInterval;

                // Inserting at 0 makes the newest platform the head, and every older one now
                // trails a newer one.
                platforms.Insert(0, newPlatform);
            }
            else {
                nextSpawn -= Time.deltaTime;
            }
        }

        // Walking backwards lets each platform read its predecessor's position before that
        // predecessor moves this frame.
        for (int i = platforms.Count - 1; i >= 0; i--) {
            GameObject platform = platforms[i];
            if (dir == -1) {
                if (i == 0) {
                    // The head eases toward the spawner and each later platform trails the one
                    // before it by 2.5 units.
                    platform.transform.position = Tools.Damp(platform.transform.position, transform.position, 0.1f, Time.deltaTime);
                }
                else {
                    platform.transform.position = Tools.Damp(platform.transform.position, platforms[i - 1].transform.position + Vector3.right * 2.5f, 0.1f, Time.deltaTime);
                }
            }
            else if (dir == 1) {
                platform.transform.position = Vector3.MoveTowards(
                    platform.transform.position,
                    targetObject.position + Vector3.right * maxDist * (i / 2 + 1) * (i % 2 == 1 ? 1 : -1),
                    speed * Time.deltaTime
                );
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
