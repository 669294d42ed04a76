/*
 * Every interval seconds, spawns a cloud at a random point around this object. Each cloud flies
 * toward the spawner and gets the shared end point and speed.
 */
using System;
using UnityEngine;

public class MoguCloudSpawner : MonoBehaviour
{
    public GameObject moguCloudPrefab;

    public float interval;
    public float lastPlatform;

    public float speed;

    public Transform end;

    // Use this for initialization
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        // Time is accumulated per frame and reset to zero on each spawn, so any time past the
        // interval is dropped.
        lastPlatform += Time.deltaTime;

        Vector3 offset;
        Vector3 upperCorner = new Vector3(20, 20, 0);
        Vector3 lowerCorner = new Vector3(-20, -20, 0);

        if (lastPlatform > interval)
        {
            offset = new Vector3(UnityEngine.Random.Range(upperCorner.x, lowerCorner.x), UnityEngine.Random.Range(upperCorner.y, lowerCorner.y), 0);

            // Re-rolls points that fall inside the inner square (both coordinates strictly between
            // -10 and 10). For example, (5, 15) is kept and (5, 5) is rolled again, so clouds
            // start 10 to 20 units out on at least one axis.
            while (offset.x < 10 && offset.x > -10 && offset.y < 10 && offset.y > -10)
                offset = new Vector3(UnityEngine.Random.Range(upperCorner.x, lowerCorner.x), UnityEngine.Random.Range(upperCorner.y, lowerCorner.y), 0);

            GameObject cloud = Instantiate(moguCloudPrefab, transform.position + offset, Quaternion.identity);

            MoguCloudScript cloudScript = cloud.GetComponent<MoguCloudScript>();
            // The cloud targets the spawner's transform, so it follows the spawner if the spawner
            // moves.
            cloudScript.target = transform;
            cloudScript.end = end;
            cloudScript.speed = speed;

            lastPlatform = 0;
        }
    }

    public void Awake()
    {

    }

    public void OnDestroy()
    {

    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }
}
