/*
 * Places one prefab at its own position in Start, then another every interval seconds while the
 * player is left of its x plus 75.
 */
using System.Collections.Generic;
using UnityEngine;

public class GenericSpawner : MonoBehaviour
{
    public List<GameObject> objectPrefabs;
    public int currentPrefab;
    public float interval;
    public float lastSpawn;

    // Start is called before the first frame update
    public void Start()
    {
        GameObject go = Instantiate(objectPrefabs[currentPrefab]);
        go.transform.position = transform.position;
    }

    // Update is called once per frame
    public void Update()
    {
        // For example with interval 2 and lastSpawn 10, the next spawn comes once Time.time passes
        // 12; lastSpawn starts at its inspector value.
        if(Time.time > lastSpawn + interval && PlayerScript.player.transform.position.x < transform.position.x + 75)
        {
            GameObject go = Instantiate(objectPrefabs[currentPrefab]);
            // The next prefab is drawn after spawning, so the first spawns use the inspector's
            // currentPrefab and each later one was picked the time before.
            currentPrefab = Random.Range(0, objectPrefabs.Count);
            lastSpawn = Time.time;
            go.transform.position = transform.position;
        }
    }
}
