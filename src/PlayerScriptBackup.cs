/*
 * Declares a subset of the player's fields as public serialized values, with no methods of its
 * own. These cover state, transforms, movement and jump tuning, audio clips, camera and gravity
 * overrides, and input flags. The field names and defaults overlap with PlayerScript's, but this
 * class derives only from MonoBehaviour, not from PlayerScript.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerScriptBackup : MonoBehaviour
{

    /// <summary>
    /// Typed as PlayerScript rather than PlayerScriptBackup, so it can only refer to a PlayerScript
    /// instance.
    /// </summary>
    public static PlayerScript player;

    public PlayerState currentState;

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
    public bool canJump, groundPoundFall;
    public float groundPoundSpeed;
    public bool groundPoundingAnim;
    public bool canGroundPound;
    public bool freeze, lastFreeze;
    public Vector2 freezePos;
    public bool canLand;

    public AudioSource footASource;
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
    /// Same default as in PlayerScript: 180 degrees about the Y axis.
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

    /// <summary>
    /// Each override field is paired with a previous-value field and with a current and a maximum
    /// timer.
    /// </summary>
    public CamOverride camOverride, camOverride_last;
    public float camOverrideTimer, camOverrideTimerMax;
    public GravityOverride gravOverride, gravOverrideLast;
    public float gravOverrideTimer, gravOverrideTimerMax;

    /// <summary>
    /// Defaults to a unit vector pointing straight down, the same starting value as PlayerScript's.
    /// </summary>
    public Vector2 gravDir = new Vector2(0, -1);

    public bool poundButton, poundButtonDown;
}
