/*
 * Handles checkpoints touched by the player. A destructible checkpoint plays a sound, applies its
 * gravity override and removes itself without being recorded. The start checkpoint also applies
 * camera overrides and clears the dead flag. Every other touch records this checkpoint's index in
 * ProgressScript, turns every checkpoint's visuals off and this one's on, and resets the arrow
 * warning time.
 */
using UnityEngine;

public class CheckpointScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start by any checkpoint marked as the start; with several, the last one to start
    /// wins.
    /// </summary>
    public static Transform startCheckpoint;
    public bool isStartCheckpoint;
    public bool destructible;
    public Color currentColor;
    public Renderer clockFaceRend;
    public GravityOverride gravOverride;
    public CamOverride camOverride;
    public Animator anim;
    public AudioSource aSource;

    //Start
    public void Start()
    {
        if (isStartCheckpoint)
        {
            startCheckpoint = transform;
        }
    }
    //Update
    public void Update()
    {
    }
    //Sets the activity state
    public void SetActive(bool active)
    {
        if(anim != null)
        {
            // The animator's Dead flag is the inverse of active.
            anim.SetBool("Dead", !active);
        }
        if(clockFaceRend != null)
        {
            // An inactive checkpoint gets a near-black clock face, while the active one shows
            // currentColor.
            if (active)
                clockFaceRend.material.color = currentColor;
            else
                clockFaceRend.material.color = new Color(0.01f, 0.01f, 0.01f);
        }
    }
    //OnTriggerEnter2D
    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Only objects tagged Player trigger checkpoints.
        if (collision.transform.tag == "Player")
        {
            //Destroys if destructible
            if(destructible)
            {
                if(gravOverride != null)
                    GravityOverride.active = gravOverride;
                // The clip comes from the colliding player's characterSounds at index 9 but plays
                // on the AudioSource of the PlayerScript found in the scene.
                Object.FindObjectOfType<PlayerScript>().GetComponent<AudioSource>().clip = collision.GetComponent<PlayerScript>().characterSounds[9];
                Object.FindObjectOfType<PlayerScript>().GetComponent<AudioSource>().Play();
                Utils.Vibrate(100);
                // The object is removed after a one-second delay, and the return skips
                // SetAsCurrentCheckpoint.
                Destroy(gameObject, 1);
                return;
            }
            if (isStartCheckpoint)
            {
                if(gravOverride != null)
                    GravityOverride.active = gravOverride;
                if(camOverride != null)
                {
                    // Points the shared camera at the override's targets; CamScript.ResetCam
                    // switches back.
                    CamScript.camScript.targetPos = camOverride.camTarget;
                    CamScript.camScript.targetLook = camOverride.camLookTarget;
                    CamScript.camScript.gameObject.SetActive(true);
                    CamScript.camScript.cam.GetComponent<Camera>().orthographic = camOverride.orthographic;
                }
                ProgressScript.activeScript.dead = false;
            }
            SetAsCurrentCheckpoint();
        }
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
    //Sets current as active checkpoint
    public void SetAsCurrentCheckpoint()
    {
        //Destructible checkpoints never become the current one
        if (destructible)
        {
            return;
        }
        // The stored value is this checkpoint's position in the array of all checkpoints, inactive
        // ones included.
        ProgressScript.activeScript.lastCheckpoint = System.Array.IndexOf(Object.FindObjectsOfType<CheckpointScript>(true), this);
        // Every checkpoint is switched off first, so only this one ends up lit.
        for (int i = 0; i < Object.FindObjectsOfType<CheckpointScript>(true).Length; i++)
            Object.FindObjectsOfType<CheckpointScript>(true)[i].SetActive(false);
        SetActive(true);
        ProgressScript.activeScript.dead = false;
        // arrowWarnTime goes back to arrowWarnStart, so the arrow warning starts over for this
        // checkpoint.
        ProgressScript.activeScript.arrowWarnTime = ProgressScript.activeScript.arrowWarnStart;
    }
}
