/*
 * Moves a cloud toward target at a steady speed and destroys it once it is closer to end than to
 * target and end lies at least 90 degrees away from the direction of travel.
 */
using UnityEngine;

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
        // Both directions are taken before this frame's move, so the angle test uses the position
        // from the start of the frame.
        Vector3 toTarget = target.position - transform.position;
        Vector3 toEnd = end.position - transform.position;

        transform.position += toTarget.normalized * speed * Time.deltaTime;

        // Both conditions must hold. Being near end alone does not remove a cloud that is still
        // heading toward it.
        if (Vector2.Distance(transform.position, end.position) <= Vector2.Distance(transform.position, target.position) &&
            (Vector2.SignedAngle(toTarget, toEnd) >= 90 || Vector2.SignedAngle(toTarget, toEnd) <= -90))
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
