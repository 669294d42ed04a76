using UnityEngine;

/// <summary>
/// Moves sideways at a fixed speed and bounces the player away on contact, and kills the player
/// when it touches this object's trigger.
/// </summary>
public class HosoinuScript : MonoBehaviour
{
    public Rigidbody2D targetRb;
    public float speed;
    public int dir;
    public float grav;
    public float jump;

    //volume
    public float volumeMin;
    public float volumeMax;

    public bool respawn;

    public Animator anim;
    public AudioSource aSource;
    public Vector3 startPos;
    public int startDir;

    // Start is called before the first frame update
    public void Start()
    {
        
    }

    public void FixedUpdate()
    {
        if (targetRb != null)
        {
            // The horizontal sign comes from dir, and dir 0 counts as -1. The vertical component
            // is the y of the body's rotated up vector.
            targetRb.velocity = new Vector2(Mathf.Abs(speed) * (dir > 0 ? 1f : -1f), targetRb.GetRelativeVector(Vector2.up).y);
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        CollisionStuff2D(collision);
    }

    public void OnCollisionStay2D(Collision2D collision)
    {
        CollisionStuff2D(collision);
    }
    /// <summary>
    /// Any collider under a PlayerScript in the hierarchy counts as the player.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        PlayerScript pc = collision.GetComponentInParent<PlayerScript>();
        if (pc != null)
        {
            pc.alive = false;
        }
    }
    public void CollisionStuff2D(Collision2D collision)
    {
        Rigidbody2D otherRb = collision.rigidbody;
        // Only reacts to a body that carries a PlayerScript and is not targetRb; contacts without a
        // body are passed over.
        if (otherRb != null && otherRb.GetComponent<PlayerScript>() && (targetRb == null || otherRb != targetRb))
        {
            //play sound
            PlaySound();
            //turn around
            speed *= -1f;
            //apply force
            Vector2 impulse = collision.GetContact(0).normal.normalized;
            // A hit counts as a landing on top when the body is not rising (vy ≤ 0.01) and the
            // contact normal points nearly straight up (y ≥ 0.9).
            if (otherRb.velocity.y <= 0.01f && collision.GetContact(0).normal.normalized.y >= 0.9f)
            {
                // Vertical speed is cleared so the bounce does not depend on fall speed. With jump
                // 20, the impulse y is 0.6 × 20 = 12.
                impulse.y = .6f;
                otherRb.velocity = new Vector2(otherRb.velocity.x, 0f);
                impulse *= jump;
            }
            else
            {
                impulse *= grav;
            }
            otherRb.AddForce(impulse, ForceMode2D.Impulse);
            // dir 0 picks a random side. Any other value flips it.
            dir = dir == 0 ? (Random.value >= .5f ? 1 : -1) : dir * -1;
        }
    }
    
    public void PlaySound()
    {
        // Pitch follows timeScale, floored at 0.01 so that timeScale 0 still gives a positive
        // pitch.
        aSource.pitch = Mathf.Max(0.01f, Time.timeScale);
        aSource.volume = Random.Range(volumeMin, volumeMax);
        aSource.Play();
    }

    public void ResetPosition()
    {
        anim.Rebind();

        dir = startDir;
        // Speed is rebuilt from its magnitude, so its sign matches startDir after any number of
        // flips.
        speed = Mathf.Abs(speed) * (dir > 0 ? 1f : -1f);
        transform.position = startPos;
    }

    public void Awake()
    {
        // ResetCheckpoint is static, so the listener is removed in OnDestroy to stop calls into a
        // destroyed object.
        Observer.ResetCheckpoint += ResetPosition;
    }

    public void OnDestroy()
    {
        Observer.ResetCheckpoint -= ResetPosition;
    }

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
