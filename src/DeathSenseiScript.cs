/*
 * Runs a projectile enemy, such as those CallieScript spawns, through numbered states. Setup
 * places it at a start point with a delay. State 0 aims at the player and waits out the delay,
 * then launches and plays a sound. States 1 and 2 accelerate it toward maxSpeed while tracking
 * whether it is rising or falling. State 3 keeps it moving and homes it into the eater while
 * absorbing, and it is parked in state 4 once it has nearly stopped.
 */
using UnityEngine;

public class DeathSenseiScript : MonoBehaviour
{
    public int currentState;
    public float delay;
    public float startTime;
    public float startLaunch;
    public float startAcc;
    public float acc;
    public float currentSpeed;
    public float maxSpeed;
    public Transform startPoint;
    public Vector2 dirToPlayer;
    public Rigidbody2D rb;
    public Animator anim;
    public EnemyScript enScript;
    //Start
    public void Start()
    {
    }
    //Update
    public void Update()
    {
        // The moving animation plays only from state 3 on, and not while absorbing.
        anim.SetBool("moving", enScript.enState != EnemyState.Absorbing && currentState >= 3);
        switch(currentState)
        {
            case 0:
                if(enScript.enState != EnemyState.Dead)
                {
                    // The aim is refreshed every frame of the wait, from startPoint to the
                    // player's current position.
                    GameObject player = GameObject.FindObjectOfType<PlayerScript>().gameObject;
                    Vector3 targetPos = player.transform.position;
                    dirToPlayer = (targetPos - startPoint.position).normalized;
                    startTime -= Time.deltaTime;
                    if (startTime <= 0)
                    {
                        AudioSource aSource = GetComponent<AudioSource>();
                        // Short delays play deathSounds[1] on launch; CallieScript's delays of 0
                        // and 0.25 always take this branch.
                        if (delay < 0.75f)
                        {
                            aSource.clip = CharacterPack.activePack.deathSounds[1];
                            aSource.pitch = 1 + Random.Range(-CharacterPack.activePack.soundPitchMod, CharacterPack.activePack.soundPitchMod);
                            aSource.Play();
                        }
                        else if (Mathf.Abs(startTime) < Time.deltaTime)
                        {
                            // Longer delays play deathSounds[0] only if the timer crossed zero
                            // during this frame, that is while |startTime| is still under one
                            // frame's time.
                            aSource.clip = CharacterPack.activePack.deathSounds[0];
                            aSource.pitch = 1 + Random.Range(-CharacterPack.activePack.soundPitchMod, CharacterPack.activePack.soundPitchMod);
                            aSource.Play();
                        }
                        delay = 0;
                        maxSpeed = 4.0f;
                        acc = 10.0f;
                        // The launch speed is startLaunch capped at the 4.0 set just above.
                        rb.velocity = dirToPlayer * Mathf.Min(startLaunch, maxSpeed);
                        // Re-aims from the current position, but this new direction does not
                        // change the velocity here.
                        dirToPlayer = (player.transform.position - transform.position).normalized;
                        currentState = 1;
                    }
                }
                break;
            case 1:
                // Adds acc per second up to maxSpeed while keeping the direction: speed 2, acc 10
                // and a 0.02 s frame give 2.2. At top speed, acc drops to 4.
                if (rb.velocity.magnitude < maxSpeed)
                    rb.velocity = rb.velocity.normalized * Mathf.Min(rb.velocity.magnitude + (acc * Time.deltaTime), maxSpeed);
                else
                    acc = 4.0f;
                // A downward velocity moves it to state 2, which waits for the velocity to turn
                // upward again before state 3.
                if (rb.velocity.y < 0.0f)
                    currentState = 2;
                break;
            case 2:
                if (rb.velocity.magnitude < maxSpeed)
                    rb.velocity = rb.velocity.normalized * Mathf.Min(rb.velocity.magnitude + (acc * Time.deltaTime), maxSpeed);
                else
                    acc = 4.0f;
                if (rb.velocity.y >= 0.0f)
                    currentState = 3;
                break;
            case 3:
                if (rb.velocity.magnitude < maxSpeed && rb.velocity.magnitude < 12.0f)
                    rb.velocity = rb.velocity.normalized * Mathf.Min(rb.velocity.magnitude + (acc * Time.deltaTime), maxSpeed);
                if (enScript.enState == EnemyState.Absorbing)
                {
                    // Homing speed is the smaller of the distance and acc, and acc grows 10% per
                    // frame, so the pull speeds up until the object is within 0.1 and is
                    // destroyed.
                    rb.velocity = (enScript.eatable.transform.position - transform.position).normalized * Mathf.Min(Vector3.Distance(transform.position, enScript.eatable.transform.position), acc);
                    acc *= 1.1f;
                    if (Vector3.Distance(transform.position, enScript.eatable.transform.position) < 0.1f)
                        Destroy(gameObject);
                }
                // Nearly stopped below y = 0 but above -25, it is parked in state 4, which no case
                // handles, so Update then only keeps the animator flag set.
                if (rb.velocity.magnitude < 0.1f && rb.velocity.magnitude > -0.1f && transform.position.y < 0f && transform.position.y > -25f)
                    currentState = 4;
                break;
        }
    }
    //Sets up death sensei
    public void Setup(Transform _startPoint, float _delay)
    {
        currentState = 0;
        startAcc = delay;
        GameObject player = GameObject.FindObjectOfType<PlayerScript>().gameObject;
        Vector3 targetPos = player.transform.position;
        // It is placed at the start point immediately, so it appears there before state 0 runs.
        transform.position = _startPoint.position;
        startPoint = _startPoint;
        // The same value starts the countdown and is kept in delay to choose the launch sound.
        delay = startTime = _delay;
        // An early push toward the player is given only while the application lacks focus or for
        // delays of a second or more.
        if(!Application.isFocused || _delay >= 1f)
            rb.velocity = (targetPos - startPoint.position).normalized * startLaunch;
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
