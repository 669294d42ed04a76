using UnityEngine;

/// <summary>
/// Moves toward target at a constant speed and destroys itself once end is closer than target and
/// the two directions differ by at least 90 degrees.
/// </summary>
public class MoguCloudScript : MonoBehaviour
{
    public Transform target;
    public Transform end;

    public float speed;

    public void Start()
    {
        
    }

    public void Update()
    {
        Vector3 v = target.transform.position - transform.position;
        Vector3 v2 = end.transform.position - transform.position;

        transform.position += v.normalized * speed * Time.deltaTime;

        // The angle test means the cloud has passed the target relative to end, which keeps it
        // from being destroyed before it arrives.
        if (Vector2.Distance(transform.position, end.transform.position) <= Vector2.Distance(transform.position, target.transform.position) &&
            (Vector2.SignedAngle(v, v2) >= 90 || Vector2.SignedAngle(v, v2) <= -90))
            Destroy(gameObject);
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
