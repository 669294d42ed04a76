using System.Collections;
using UnityEngine;

/// <summary>
/// Button that looks poundable; the first pound bounces it upward and swaps its box collider for a
/// cloud collider until reset.
/// </summary>
public class FakeButtonScript : Poundable
{
    public Collider2D cloudCollider;
    public Collider2D buttonCollider;
    public GameObject hideSphere;
    public float springiness;
    public float springinessAcc;
    public bool activated;
    public Vector3 startPos;
    public Rigidbody2D rb;

    public override void Pound()
    {
        if (activated == false)
        {
            // Vertical velocity is zeroed first so the two upward forces give the same bounce
            // whatever the fall speed.
            rb.velocity = new Vector2(rb.velocity.x, 0);
            rb.AddForce(new Vector2(0, springiness));
            rb.AddForce(new Vector2(0, springinessAcc));
            activated = true;
            hideSphere.GetComponent<FollowTransformScript>().damp = false;
            hideSphere.GetComponent<FollowTransformScript>().trans = gameObject.transform;
            // "activated" blocks further pounds until ResetPound clears it a second later.
            StartCoroutine(ResetPound());
        }
    }

    /// <summary>
    /// Back to the start position, still and not activated.
    /// </summary>
    public void Reset()
    {
        transform.position = startPos;
        rb.velocity = Vector2.zero;
        activated = false;
    }

    /// <summary>
    /// Clears "activated" after a short wait so the button can be pounded again.
    /// </summary>
    public IEnumerator ResetPound()
    {
        yield return new WaitForSeconds(1f);
        activated = false;
    }

    public virtual void Start()
    {
        cloudCollider = GetComponent<PolygonCollider2D>();
        buttonCollider = GetComponent<BoxCollider2D>();
    }

    public virtual void Update()
    {
        // Keeps z locked to the spawn depth while physics moves x and y.
        transform.position = new Vector3(transform.position.x, transform.position.y, startPos.z);
        if (activated == false)
        {
            if (cloudCollider.enabled == true)
            {
                cloudCollider.enabled = false;
            }
            if (buttonCollider.enabled == false)
            {
                buttonCollider.enabled = true;
            }
        }
        else
        {
            if (cloudCollider.enabled == false)
            {
                cloudCollider.enabled = true;
            }
            if (buttonCollider.enabled == true)
            {
                buttonCollider.enabled = false;
            }
        }
    }

    public virtual void Awake()
    {
        // Start position is captured in both Awake and OnEnable, so re-enabling takes the current
        // position as the new start.
        startPos = transform.position;
        Observer.ResetCheckpoint += Reset;
    }

    public virtual void OnDestroy()
    {
        Observer.ResetCheckpoint -= Reset;
    }

    #region subscribe

    /// <summary>
    /// Subscribing functions onto OnEnable() / OnDisable()
    /// </summary>
    public virtual void OnEnable()
    {
        startPos = transform.position;
        // Awake has already added this handler, so it is taken off first.
        Observer.ResetCheckpoint -= Reset;
        Observer.ResetCheckpoint += Reset;

    }

    public virtual void OnDisable()
    {
        
        Observer.ResetCheckpoint -= Reset;
    }



    #endregion
}
