/*
 * Holds the player's tuning values, runtime state, input flags and component references as public
 * fields, and makes the live instance reachable through a static reference. Awake stores this
 * instance in that reference. OnDestroy clears it only while it still points here, so an instance
 * that has since taken over keeps its place. IsSpikeball takes its answer from the current state
 * alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerScript : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so if there are several instances, the one whose Awake ran last is held.
    /// It becomes null once that instance is destroyed.
    /// </summary>
    public static PlayerScript player;

    public List<GameObject> characterPacks;
    public int currentCharacter;
    public GameObject currentCharacterPack;

    public PlayerState currentState;

    public float size;

    public Transform groundNormalEmpty, checkpoint;

    public Transform pointer;
    public Transform rotEmpty;
    public Vector2 lastRotUp;
    public Transform camTarget, camLookTarget;
    public float camMoveSpeed, camLookSpeed;

    public float maxSpeed;
    public float acceleration;
    public float bounceMoveSens;
    public float gravity, fallGravity, bounceGravity;
    public float jumpStrength, bounceStrength;
    public float minFallSpeed;
    public bool canJump, groundPoundFall;
    public float groundPoundSpeed;
    public bool groundPoundingAnim;
    public bool canGroundPound;
    public bool freeze, lastFreeze;
    public Vector2 freezePos;
    public bool canLand;

    public AudioSource footASource;
    public float soundPitchMod;
    public int lastHic;

    public List<AudioClip> hicSounds;
    public AudioClip squishSound;
    public AudioClip hicBounce;
    public AudioClip bubbaBounce;
    public AudioClip footstepSound;
    public List<AudioClip> deathSounds;
    public int currentDeathSound;
    public AudioClip groundPoundSound;

    public bool facingLeft, lastFacingLeft;
    /// <summary>
    /// Defaults to a 180-degree rotation about the Y axis.
    /// </summary>
    public Vector3 flipVector = new Vector3(0, 180, 0);

    public float yV;
    public float grounded, groundedMax;
    public float jumpStart, airTime;
    public float currentBounceOffset;
    public Vector2 bounceDir;
    public bool bouncing;

    public Vector2 groundPoundStartPos;

    public float camHeight;
    public float camSpeedMod;

    public GameObject currentPlatform;
    public Vector2 currentPlatformV;

    public Animator anim;
    public Rigidbody2D rb;
    public BoxCollider2D coll;
    public AudioSource aSource;
    public LayerMask noPlayerLayerMask;

    public float restartTimer;

    public float exitLevelTimer;
    public bool canRestart;

    public Projector blobShadow;

    public CamOverride camOverride, camOverride_last;
    public float camOverrideTimer, camOverrideTimerMax;
    public GravityOverride gravOverride, gravOverrideLast;
    public float gravOverrideTimer, gravOverrideTimerMax;

    public Vector2 vOffset;

    /// <summary>
    /// Created along with the object, so it starts empty rather than null. Each override key maps
    /// to a single float.
    /// </summary>
    public Dictionary<GravityOverride, float> gravOverrideList = new Dictionary<GravityOverride, float>();

    /// <summary>
    /// Starts as a unit vector pointing straight down.
    /// </summary>
    public Vector2 gravDir = new Vector2(0, -1);

    public float bubbaSens;
    public float lastCharChange;

    public GameObject poundVFXprefab;

    public bool poundButton, poundButtonDown;
    public TouchButton poundTouchButton;
    public bool jumpButton, jumpButtonDown;
    public TouchButton jumpTouchButton;
    public float hAxis;
    public TouchButton leftButton;
    public TouchButton rightButton;
    public bool gamepadEnabled;

    /// <summary>
    /// controlsEnabled and alive both start true unless the serialized value set in the inspector
    /// says otherwise.
    /// </summary>
    public bool controlsEnabled = true;
    public bool alive = true;
    public bool isClone;
    public int junetteJumps;
    public float fallTime;
    public bool doubleJumping;
    public List<AudioClip> characterSounds;

    /// <summary>
    /// True while ground pounding.
    /// </summary>
    public bool IsSpikeball()
    {
        // Only the GroundPounding state returns true; every other state returns false.
        return currentState == PlayerState.GroundPounding;
    }

    //Awake
    public void Awake()
    {
        player = this;
    }
    //OnDestroy
    public void OnDestroy()
    {
        // Without this check, an older instance destroyed after a newer one's Awake would wipe the
        // newer instance's reference.
        if (player == this)
            player = null;
    }
}
