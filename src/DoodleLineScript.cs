/*
 * Keeps a line visible only while it has a start bone and a material, and makes it follow its
 * parent line's position each frame. It switches between a polygon and a box collider depending on
 * whether the armature's Draggable is ungrounded. ResetPlatform and ActivatePlatform hand
 * checkpoint fades and redraws to the StateEngine on the same object. Start stores the shader's
 * "_Amount" and forces it to 1, and OnApplicationQuit writes the stored value back.
 */
using UnityEngine;

public class DoodleLineScript : MonoBehaviour
{
    public Transform startBone;
    public Transform armature;

    public Renderer rend;
    public Material mat;
    public float matAlpha;

    public PolygonCollider2D coll;
    public BoxCollider2D boxColl;

    public DoodleLineScript parentLine;

    public float drawSpeed;
    public bool activated, damp;




    public void Start()
    {
        // Renderer.material gives this renderer its own material instance, so the _Amount changes
        // below touch only this line.
        mat = GetComponent<Renderer>().material;
        rend = GetComponent<Renderer>();


        if (startBone != null)
        {
            if (mat != null && rend != null)
            {
                // The starting _Amount is saved before being overwritten so OnApplicationQuit can
                // restore it; without a startBone nothing is saved and matAlpha keeps its
                // inspector value.
                matAlpha = mat.GetFloat("_Amount");
                mat.SetFloat("_Amount", 1);
            }
        }
    }

    public void Update()
    {
        if (parentLine != null)
        {
            // Only position is copied from the parent line, not rotation or scale.
            transform.position = parentLine.transform.position;
        }

        if (startBone != null)
        {
            if (mat != null && rend != null)
            {
                rend.enabled = true;
            }
            else
            {
                rend.enabled = false;
            }
        }
        else
        {
            rend.enabled = false;
        }


        // A grounded armature uses the polygon collider and an ungrounded one the box collider, so
        // with both assigned exactly one is on; the armature must carry a Draggable.
        if (!armature.GetComponent<Draggable>().ungrounded)
        {
            if (boxColl != null)
            {
                boxColl.enabled = false;
            }
            if (coll != null)
            {
                coll.enabled = true;
            }
        }
        else
        {
            if (boxColl != null)
            {
                boxColl.enabled = true;
            }
            if (coll != null)
            {
                coll.enabled = false;
            }
        }
    }


    public void OnApplicationQuit()
    {
        if (mat != null)
        {
            mat.SetFloat("_Amount", matAlpha);
            mat.SetFloat("_Alpha", 0);
        }
    }

    /// <summary>
    /// ResetPlatform and ActivatePlatform clear the same flags and set a 0.5 respawn wait,
    /// differing only in calling Fade or Draw.
    /// </summary>
    public void ResetPlatform()
    {
        damp = false;
        armature.GetComponent<Draggable>().canDamp = false;
        GetComponent<StateEngine>().activated = false;
        GetComponent<StateEngine>().canRespawn = false;
        GetComponent<StateEngine>().waitTilRespawn = 0.5f;
        GetComponent<StateEngine>().Fade();
    }

    public void ActivatePlatform()
    {
        damp = false;
        armature.GetComponent<Draggable>().canDamp = false;
        GetComponent<StateEngine>().activated = false;
        GetComponent<StateEngine>().canRespawn = false;
        GetComponent<StateEngine>().waitTilRespawn = 0.5f;
        GetComponent<StateEngine>().Draw();
    }

    public bool IsDrawn()
    {
        return GetComponent<StateEngine>().isDrawn;
    }

    public void Awake()
    {
        Observer.ResetCheckpoint += ResetPlatform;
    }

    public void OnDestroy()
    {
        Observer.ResetCheckpoint -= ResetPlatform;
    }

    #region subscribe

    /// <summary>
    /// Subscribing functions onto OnEnable() / OnDisable()
    /// </summary>
    public void OnEnable()
    {
        
        // Awake has already added this handler, so it is taken off first.
        Observer.ResetCheckpoint -= ResetPlatform;
        Observer.ResetCheckpoint += ResetPlatform;

    }

    public void OnDisable()
    {
        
        // Unsubscribing here means a disabled line ignores checkpoint resets until OnEnable adds
        // the handler again.
        Observer.ResetCheckpoint -= ResetPlatform;
    }



    #endregion
}
