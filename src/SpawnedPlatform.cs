/*
 * Each frame keeps the collider off unless the platform sits near its target, and destroys the
 * platform once it is flagged dead.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnedPlatform : MonoBehaviour
{
    public Transform target;
    public Collider2D coll;
    public ParticleSystem part;
    public List<Renderer> disappearingObjects;
    public bool dead;

    // Start is called before the first frame update
    public virtual void Start()
    {

    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (!dead)
        {
            coll.enabled = false;
            // Near means within 0.25 horizontally and 0.1 vertically; a null target leaves the
            // collider off.
            if (target != null && Mathf.Abs(transform.position.x - target.position.x) < 0.25f && Mathf.Abs(transform.position.y - target.position.y) < 0.1f)
            {
                coll.enabled = true;
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
