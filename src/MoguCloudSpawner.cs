using System;
using UnityEngine;

/// <summary>
/// Every interval seconds, spawns a cloud at a random offset inside a 40 by 40 square, excluding
/// the central 20 by 20 square, and sends it toward this transform.
/// </summary>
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
        lastPlatform += Time.deltaTime;

        Vector3 v1;
        Vector3 v2 = new Vector3(20, 20, 0);
        Vector3 v3 = new Vector3(-20, -20, 0);

        if (lastPlatform > interval)
        {
            v1 = (new Vector3(UnityEngine.Random.Range(v2.x, v3.x), UnityEngine.Random.Range(v2.y, v3.y), 0));

            // Rerolls until the point lies outside the central square. The odds of landing inside
            // are a quarter, so the loop finishes quickly.
            while (v1.x < 10 && v1.x > -10 && v1.y < 10 && v1.y > -10)
                v1 = (new Vector3(UnityEngine.Random.Range(v2.x, v3.x), UnityEngine.Random.Range(v2.y, v3.y), 0));

            GameObject g = Instantiate(moguCloudPrefab, transform.position + v1, Quaternion.identity);

            MoguCloudScript mcs = g.GetComponent<MoguCloudScript>();
            mcs.target = transform;
            mcs.end = end;
            mcs.speed = speed;

            // Resets the timer to zero, so time past the interval is lost and spawns drift
            // slightly later than a strict interval.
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
