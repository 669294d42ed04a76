/*
 * Moves the object toward distTarget each frame at a speed that grows while target is within
 * maxDist and falls at twice that rate otherwise. Once distTarget has positive z, the object is
 * destroyed if unparent is set, or else parented to target. With destroyIfTargetNull set, it
 * destroys itself when target is gone.
 */
using UnityEngine;

public class TrackingScript : MonoBehaviour {
    public Transform target;
    public Transform distTarget;
    public float speed;
    public float acceleration;
    public float maxDist;
    public bool snap;
    [HideInInspector]
    public Quaternion startRot;
    public Rigidbody2D rb;
    public bool unparent;
    public bool destroyIfTargetNull;

    // Start is called on the frame when a script is enabled just before any of the Update methods are called the first time.
    public void Start() {
        startRot = transform.rotation;

        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    public void Update() {
        if(destroyIfTargetNull && target == null) {
            Destroy(gameObject);
            return;
        }

        // Measured before this frame's move; it drives the contact and maxDist checks, while the
        // rotation uses a fresh offset.
        Vector3 targetRelPos = target.position - transform.position;

        if(destroyIfTargetNull) {
            // A squared length of .08 means a distance under about 0.28 units; the whole root
            // object is removed then, but only if an EnemyScript is present.
            if(targetRelPos.sqrMagnitude < .08f) {
                if(GetComponent<EnemyScript>()) {
                    Destroy(transform.root.gameObject);
                }
            }
        }

        transform.position = Vector3.MoveTowards(transform.position, distTarget.position, speed * Time.deltaTime);

        if(distTarget.position.z > 0) {
            if(unparent) {
                Destroy(this.gameObject);
            }
            else {
                transform.SetParent(target);
            }
        }
        else {
            // Example: acceleration 2 and deltaTime 0.5 add 1 to speed in range; out of range they
            // take 2 away.
            if(targetRelPos.magnitude <= maxDist) {
                speed += acceleration * Time.deltaTime;
            }
            else if(speed > 0) {
                speed -= 2 * acceleration * Time.deltaTime;
            }
        }
        Vector3 newTargetRelPos = target.position - transform.position;

        float angle = Mathf.Atan2(newTargetRelPos.y, newTargetRelPos.x) * Mathf.Rad2Deg;
        // The angle is always computed but only applied when snap is set, turning the object to
        // face target around z.
        if(snap) {
            transform.rotation = Quaternion.Euler(0f, 0f, angle);
        }
    }

    public void Awake() {}

    public void OnDestroy() {}

    public void OnEnable() {}

    public void OnDisable() {}
}
