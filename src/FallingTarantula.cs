/*
 * Falls at speed units per second while spinning at a random rate, and removes itself once the
 * player is near. Touching a player that is not invincible raises Observer.PlayerDeath.
 */
using UnityEngine;

public class FallingTarantula : MonoBehaviour
{
    public float speed;
    public float rotSpeed;

    // Start is called before the first frame update
    public void Start()
    {
        // Start overwrites rotSpeed with 200 to 360 degrees per second, so SetDifficulty has to
        // run after Start for its rotSpeed scaling to last.
        rotSpeed = Random.Range(200f, 360f);
    }

    // Update is called once per frame
    public void Update()
    {
        transform.position += Vector3.down * speed * Time.deltaTime;
        transform.Rotate(0, 0, Time.deltaTime * rotSpeed);
        // Any Player-layer collider within radius 50 of the centre destroys it, so this can remove
        // it before the trigger below fires.
        if(Physics2D.OverlapCircle(transform.position, 50f, LayerMask.GetMask("Player"), 0f))
        {
            Destroy(gameObject);
        }
    }

    public void FixedUpdate()
    {
        
    }

    /// <summary>
    /// Both values scale by the same factor; for example diff 1.5 turns a speed of 10 into 15.
    /// </summary>
    public void SetDifficulty(float diff)
    {
        speed *= diff;
        rotSpeed *= diff;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // An invincible player destroys the spider instead of dying.
            if(collision.GetComponent<ItemCollision>().invincibility == false)
            {
                Observer.PlayerDeath();
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    public void Awake()
    {
        

    }

    public void OnDestroy()
    {
        
    }

    #region subscribe

    /// <summary>
    /// Subscribing functions onto OnEnable() / OnDisable()
    /// </summary>
    public void OnEnable()
    {
        
    }

    public void OnDisable()
    {
        
    }



    #endregion
}
