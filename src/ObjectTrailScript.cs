using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves up to nine trail objects through the recent positions of this object, sampled on a
/// beat-scaled timer.
/// </summary>
public class ObjectTrailScript : MonoBehaviour
{
    public Transform trailObjectsEmpty;
    public List<Transform> trailObjects;

    public float interval;
    public float currentTime;

    public List<Vector3> positions;

    // Use this for initialization
    public void Start()
    {
        positions = new List<Vector3>();
        trailObjects = new List<Transform>();
        // The container itself is skipped; only its children are trail objects.
        foreach (Transform t in trailObjectsEmpty.GetComponentsInChildren<Transform>(true))
        {
            if (t != trailObjectsEmpty)
                trailObjects.Add(t);
        }

        currentTime = interval;

        // Seeding one position means the first object has a location before the timer first fires.
        positions.Add(this.transform.position);
    }

    public void FixedUpdate()
    {
        // Pauses the trail in a level whose player is missing, but still runs when there is no
        // MainScript.
        if (MainScript.main != null && PlayerScript.player == null)
            return;

        // The timer runs 50 units a second at normal beat speed, and dividing by timeScale keeps
        // that rate when time is slowed. A timeScale of zero would divide by zero.
        currentTime -= CycleManager.frameSpeed * Time.deltaTime * 50 / Time.timeScale;

        if (currentTime <= 0)
        {
            currentTime = interval;

            positions.Insert(0, transform.position);

            // Keeps at most nine positions, with the newest first.
            if (positions.Count > 9)
            {
                positions.RemoveAt(9);
            }

            for (int i = 0; i < positions.Count; i++)
            {
                // Needs at least as many trail objects as positions, each carrying a
                // MoustacheScript.
                MoustacheScript moustache = trailObjects[i].GetComponent<MoustacheScript>();

                moustache.transform.position = positions[i];
            }
        }
    }

    public void Awake()
    {

    }

    public void OnDestroy()
    {

    }

    // Update is called once per frame
    public void Update()
    {
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }
}
