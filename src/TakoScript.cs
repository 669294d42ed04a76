/*
 * A bouncy creature that reacts to the player on every trigger enter and stay: a player more than
 * half a unit above it is launched upward, and any other player contact pins the player one unit
 * above it and stops them. Each case fires its own event and plays a sound, both sounds gated on
 * player health and victory.
 */
using UnityEngine;
using UnityEngine.Events;

public class TakoScript : MonoBehaviour
{
    public float boingStrength;
    public UnityEvent touchMethods;
    public UnityEvent bounceMethods;
    public SpriteRenderer rend;
    public Sprite orangeTako;
    public Sprite whiteTako;
    public Rigidbody2D rb;
    public Animator anim;
    public AudioSource aSource;

    // Start is called before the first frame update
    public void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        aSource = GetComponent<AudioSource>();
        // Both events are made new here, so only listeners added after Start are invoked.
        touchMethods = new UnityEvent();
        bounceMethods = new UnityEvent();
        rend = GetComponent<SpriteRenderer>();

        // The int range excludes 2, so each sprite has an even chance.
        if (Random.Range(0, 2) == 1)
        {
            rend.sprite = orangeTako;
        }
        else
        {
            rend.sprite = whiteTako;
        }
    }
    // Update is called once per frame
    public void Update()
    {

    }
    public void TriggerStuff(Collider2D collision)
    {
        if (collision.transform != null)
        {
            if (collision.transform.tag == "Player" && collision.GetComponent<Rigidbody2D>().position.y > rb.position.y + 0.5f)
            {
                // Only vertical velocity is replaced; horizontal speed is kept and rotation is
                // reset upright.
                collision.GetComponent<Rigidbody2D>().velocity = new Vector2(collision.GetComponent<Rigidbody2D>().velocity.x, boingStrength);
                collision.GetComponent<Rigidbody2D>().transform.rotation = Quaternion.identity;
                bounceMethods.Invoke();
                PlaySoundBounce();
            }
            else if (collision.transform.tag == "Player")
            {
                touchMethods.Invoke();
                // Because stays also call this, a touching player is held here on each physics
                // step.
                collision.GetComponent<Rigidbody2D>().position = new Vector2(transform.position.x, transform.position.y + 1f);
                collision.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                PlaySound();
            }
        }
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        TriggerStuff(collision);
    }
    public void OnTriggerStay2D(Collider2D collision)
    {
        TriggerStuff(collision);
    }

    public void PlaySound()
    {
        // The isPlaying check stops the clip restarting on every stay call.
        if (!aSource.isPlaying && GameManager.gameManager.playerHealth > 0 && !MainScript.victory) aSource.Play();
    }
    public void PlaySoundBounce()
    {
        if (GameManager.gameManager.playerHealth > 0 && !MainScript.victory)
        {
            // Each bounce spawns its own sound object, so overlapping bounces all sound; pitch and
            // volume vary by up to ten percent.
            GameObject tako = Instantiate(LevelManager.levelManager.tako, transform.position, Quaternion.identity);
            tako.GetComponent<AudioSource>().pitch *= Random.Range(0.9f, 1.1f);
            tako.GetComponent<AudioSource>().volume *= Random.Range(0.9f, 1.1f);
            tako.GetComponent<AudioSource>().Play();
            tako.GetComponent<SquishOutAnimation>().maxSize = Random.Range(0.4f, 0.7f);
        }
    }
}
