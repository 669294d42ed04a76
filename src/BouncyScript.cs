/*
 * Makes an object follow a target either rigidly or with a springy delay, and gives it a bounce
 * impulse on demand. Start records the starting pose of both objects. Update then either copies
 * the target's displacement directly or, in spring mode, eases position and clamped rotation
 * toward the target, with the easing factors growing over time. Bounce launches the body and
 * restarts the spring easing, and KillPlatform removes child platforms.
 */
using UnityEngine;

public class BouncyScript : MonoBehaviour
{
    public GameObject target;
    public bool gravity;
    public bool spring;
    public float bounceFactor;
    public float springiness;
    public float springinessAcc;
    public float angleSpringiness;
    public float angleSpringinessAcc;
    public float angleMax;
    public Rigidbody2D rb;
    public Vector3 startPos;
    public Vector3 targetPos;
    public float startRot;
    public Vector2 startUp;
    //Start
    public void Start()
    {
        startPos = transform.position;
        targetPos = target.transform.position;
        startRot = transform.rotation.eulerAngles.z;
        // This is the unit vector of the object's local up, at angle startRot plus 90°, so a
        // startRot of 0 gives (0, 1).
        startUp = new Vector2(Mathf.Cos(Mathf.Deg2Rad * (startRot) + 0.5f * Mathf.PI), Mathf.Sin(Mathf.Deg2Rad * (startRot) + 0.5f * Mathf.PI));
        // Without spring, gravity mode sets gravityScale to -1, which pulls the body upward;
        // spring mode and no-gravity both disable gravity.
        if (gravity)
        {
            if (spring)
                rb.gravityScale = 0;
            else
                rb.gravityScale = -1;
        }
        else
        {
            rb.gravityScale = 0;
        }
    }
    //Update
    public void Update()
    {
        if (spring)
        {
            Vector3 oldPos = transform.position;
            // Each frame the object covers the fraction springiness of the remaining gap to the
            // target's starting position; a gap of 2 with springiness 0.1 moves it 0.2.
            transform.position = new Vector3(oldPos.x + (targetPos.x - oldPos.x) * springiness, oldPos.y + (targetPos.y - oldPos.y) * springiness, oldPos.z);

            // Springiness grows by springinessAcc per second, so the pull tightens over time;
            // after Bounce resets it to 0.1 with acc 1, it reaches 0.6 after half a second.
            springiness += springinessAcc * Time.deltaTime;

            float targetRot = target.transform.rotation.eulerAngles.z;
            // This is an unsigned angle, from 0 to 180, between the target's up and the starting
            // up.
            float targetAngle = Vector2.Angle(new Vector2(Mathf.Cos(Mathf.Deg2Rad * (targetRot) + 0.5f * Mathf.PI), Mathf.Sin(Mathf.Deg2Rad * (targetRot) + 0.5f * Mathf.PI)), startUp);
            bool signsMatch = Mathf.Sign(transform.rotation.eulerAngles.z - startRot) == Mathf.Sign(targetRot - startRot);

            // A negative angleMax turns clamping off.
            if (angleMax >= 0)
            {
                if (signsMatch)
                {
                    // Scales the offset down to angleMax: with startRot 0, targetRot 60 and
                    // angleMax 30 the result is 30.
                    if (targetAngle > angleMax)
                        targetRot = ((targetRot - startRot) / targetAngle) * angleMax + startRot;
                }
                else
                {
                    // Measures the offset the other way round the circle: startRot 0, targetRot
                    // 300, targetAngle 60 and angleMax 30 give (-300/300)·30 = -30.
                    if (360.0f - targetAngle > angleMax)
                        targetRot = ((startRot - targetRot) / (360.0f - targetAngle)) * angleMax + startRot;
                }
            }

            // Moves targetRot to the other side of the wrap so rotation takes the short way.
            if (Mathf.Abs(startRot - targetRot) > 180f)
                targetRot = startRot + Mathf.Sign(startRot - targetRot) * 360.0f + (targetRot - startRot);

            float oldRot = transform.rotation.eulerAngles.z;
            // Eases rotation by the fraction angleSpringiness of the remaining difference, the
            // same way position is eased.
            transform.rotation = Quaternion.Euler(0, 0, oldRot + (targetRot - oldRot) * angleSpringiness);

            angleSpringiness += angleSpringinessAcc * Time.deltaTime;
        }
        else
        {
            // In rigid mode the position keeps the offset it had from the target at Start.
            transform.position = startPos + (target.transform.position - targetPos);
            // Adds the target's z offset from startRot to the current z on every frame rather than
            // setting it once.
            transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + target.transform.rotation.eulerAngles.z - startRot);
        }
    }
    //Kills Platform
    public void KillPlatform()
    {
        // Destroys the GameObject of every child carrying DestroyPlatforms; destruction waits
        // until the end of the frame, so the count stays stable during the loop.
        for (int i = 0; i < GetComponentsInChildren<DestroyPlatforms>().Length; i++)
            Destroy(GetComponentsInChildren<DestroyPlatforms>()[i].gameObject);
    }
    //Bounce
    public void Bounce()
    {
        // Upward speed grows with how far the target has risen above this object's start height
        // plus this object's x drift: bounceFactor 2 with a rise of 1.5 and no drift gives 3.
        rb.velocity = new Vector2(0f, bounceFactor * ((target.transform.position.y - startPos.y) + (transform.position.x - startPos.x)));
        target.GetComponent<PlayerScript>().junetteJumps = 0;
        // A player who has been falling for at least 0.1 s is flagged as double jumping after the
        // bounce.
        if (target.GetComponent<PlayerScript>().fallTime < 0.1f)
            target.GetComponent<PlayerScript>().doubleJumping = false;
        else
            target.GetComponent<PlayerScript>().doubleJumping = true;
        // Restarting both easing factors low makes the object lag behind again after each bounce.
        springiness = 0.1f;
        springinessAcc = 1.0f;
        angleSpringiness = 0.1f;
        angleSpringinessAcc = 1.0f;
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
