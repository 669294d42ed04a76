/*
 * A level-select button the player can pound from above. When the player's body crosses the button
 * plane, the button's velocity is cleared and it is thrown upward; FixedUpdate then eases it back
 * to its start height. Start records that height and builds the plane, and Update rebuilds the
 * status text whenever the active language changes. LoadLevelData is an empty hook, so
 * levelDataLoaded and completion are left to other code or subclasses.
 */
using UnityEngine;
using TMPro;

public class LevelButtonScript : Poundable
{
    public int level;
    public string levelName;
    public Transform spawnPoint;

    public TextMeshProUGUI levelDataText;
    public TextMeshProUGUI bestTimeText;
    public SpriteRenderer bubbaRend;
    public SpriteRenderer stacheRend;
    public SpriteRenderer skullRend;
    public Sprite bubbaSprite;
    public Sprite bubbaOutline;
    public Sprite stacheSprite;
    public Sprite stacheOutline;
    public Sprite skullSprite;
    public Sprite skullOutline;

    //buttonstuff
    public float levelTimer; //basically immunity time
    public float levelTimerMax;
    public Vector2 startPos;
    public Rigidbody2D rb;
    public Animator levelAnim;
    public Plane buttonPlane;
    public string completion;

    public bool levelDataLoaded;
    public Language currentLanguage;

    // Start is called before the first frame update
    public virtual void Start()
    {
        // Each token icon starts as its outline sprite.
        bubbaRend.sprite = bubbaOutline;
        stacheRend.sprite = stacheOutline;
        skullRend.sprite = skullOutline;
        //buttonstuff
        startPos = transform.position;
        // The plane passes through the start position with the button's up as its normal. It is
        // fixed in Start, so later movement or rotation of the button does not move it.
        buttonPlane = new Plane(transform.up, transform.position);
        levelAnim = GetComponent<Animator>();
    }

    public override void Pound()
    {
        rb.velocity = new Vector2(rb.velocity.x, 25f);
    }

    public virtual void SetTimeText()
    {
        // With data loaded it shows the completion string as it is; otherwise it shows the
        // localized loading text.
        if (levelDataLoaded)
        {
            levelDataText.text = $"{completion}";
        }

        if (!levelDataLoaded)
        {
            levelDataText.text = $"{TextSystem.instance.GetText("dataloading")}";
        }
    }

    public virtual void LoadLevelData()
    {
        
    }

    public virtual void Update()
    {
        // Comparing with the cached language rebuilds the text once per language change, not every
        // frame.
        if (currentLanguage != TextSystem.instance.currentLanguage)
        {
            currentLanguage = TextSystem.instance.currentLanguage;
            SetTimeText();
        }
    }

    public virtual void FixedUpdate()
    {
        // While levelTimer is positive it only counts down and leaves the body free; once it is
        // negative, each step limits velocity according to height.
        if (levelTimer < 0f)
        {
            // At or below the start height, falling speed is capped at 1 (a y velocity of -3
            // becomes -1) and upward speed is kept.
            if (transform.position.y <= startPos.y)
            {
                rb.velocity = new Vector2(rb.velocity.x, Mathf.Max(rb.velocity.y, -1f));
            }
            else if (transform.position.y <= startPos.y + 0.1f)
            {
                // Within 0.1 above the start height, sideways motion stops and vertical speed is
                // held between -0.25 and 0.25 so the button settles.
                rb.velocity = new Vector2(0f, Mathf.Clamp(rb.velocity.y, -.25f, .25f));
            }
            else
            {
                // Higher up, sideways motion stops, falling speed is capped at 0.25 and any upward
                // speed is kept.
                rb.velocity = new Vector2(0f, Mathf.Max(rb.velocity.y, -.25f));
            }
        }
        else
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
            levelTimer -= Time.deltaTime;
        }
    }

    public virtual void OnCollisionStay2D(Collision2D collision)
    {
        Rigidbody2D crb = collision.rigidbody;
        // Contacts with no rigidbody, or with one that lacks a PlayerScript, are ignored.
        PlayerScript pc = crb != null ? crb.GetComponent<PlayerScript>() : null;
        if (pc != null)
        {
            bool spikeball = pc.IsSpikeball();
            bool clone = pc.isClone;
            // Half-height is 0.36 for a spikeball, 0.65 for a clone and 0.75 otherwise.
            // Multiplying by up.y mirrors both ends when the player is flipped. Upright at y 2,
            // the ends are at 2.75 and 1.25.
            Vector3 topOfPlayer = new Vector3(crb.position.x, crb.position.y + ((spikeball ? 0.36f : clone ? 0.65f : 0.75f) * pc.transform.TransformDirection(Vector3.up).y));
            Vector3 bottomOfPlayer = new Vector3(crb.position.x, crb.position.y - ((spikeball ? 0.36f : clone ? 0.65f : 0.75f) * pc.transform.TransformDirection(Vector3.up).y));
            // The ray starts 0.1 inside the player's top, along its up, and points toward the
            // bottom. Plane.Raycast succeeds only when the plane lies ahead in that direction, and
            // the ray has no length limit, so a plane beyond the bottom also counts.
            if (buttonPlane.Raycast(new Ray(topOfPlayer - (pc.transform.TransformDirection(Vector3.up) * 0.1f), (bottomOfPlayer - topOfPlayer).normalized), out float distance))
            {
                // Velocity is cleared before Pound sets the upward speed, so the launch does not
                // add to earlier motion, and horizontal speed ends at zero.
                rb.velocity = default;
                Pound();
            }
        }
    }

    public virtual void Awake()
    {
        
    }

    public virtual void OnDestroy()
    {
        
    }

    public virtual void OnEnable()
    {

    }

    public virtual void OnDisable()
    {

    }
}
