/*
 * Pulls a body toward a falling speed set by grav, freezes its physics when killed, and restores
 * it on each checkpoint reset through the static ResetCheckpoint event.
 */
using UnityEngine;

public class ListenerDevilScript : MonoBehaviour
{
    public float grav;
    public bool dead;
    public Rigidbody2D rb;
    public Animator anim;
    public AudioSource aSource;

    // Start is called before the first frame update
    public void Start()
    {
        
    }

    // Update is called once per frame
    public void Update()
    {
        // The 50/3 step is applied per frame, not per second; with grav 10 and timeScale 1, y goes
        // from 0 to -10 in one frame.
        rb.velocity = new Vector2(0f, Mathf.MoveTowards(rb.velocity.y, -grav * Time.timeScale, 50f / 3f * Time.timeScale));
    }

    public void Kill()
    {
        // Repeated kills do nothing until ResetEnemy clears dead.
        if (dead) return;
        dead = true;

        rb.simulated = false;
    }

    public void ResetEnemy()
    {
        rb.simulated = true;
        anim.Rebind();
        dead = false;
    }

    public void Awake()
    {
        Observer.ResetCheckpoint += ResetEnemy;
    }

    public void OnDestroy()
    {
        Observer.ResetCheckpoint -= ResetEnemy;
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }
}
