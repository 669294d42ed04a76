/*
 * Removes its object once target comes within minDist, which is 15 by default.
 */
using UnityEngine;

public class DestroyWhenNear : MonoBehaviour
{
    public Transform target;
    public float minDist = 15f;
    public bool destroyed = false;
    //Start
    public void Start()
    {
    }
    //Update
    public void Update()
    {
        // target must be assigned, or the distance check throws.
        if (Vector3.Distance(target.position, transform.position) < minDist && !destroyed)
        {
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so this line still runs.
            destroyed = true;
        }
    }
    //Awake
    public void Awake()
    {
    }
    //OnDestroy
    public void OnDestroy()
    {
    }
    //OnEnable
    public void OnEnable()
    {
    }
    //OnDisable
    public void OnDisable()
    {
    }
}
