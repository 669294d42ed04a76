/*
 * Each frame, turns alternate rendering on when any listed MusicTrigger is active, but only if
 * testingOn is set. When rendering stops, affectStarting is cleared as long as the framerate
 * counter is hidden. MusicRender components read rendering to swap visible scenery.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicRenderTrigger : MonoBehaviour
{
    public static MusicRenderTrigger mrt = null;

    public bool testingOn = false;

    public bool rendering;
    public bool affectStarting;

    public List<MusicTrigger> musicTriggers;

    // Use this for initialization
    public void Start()
    {
        
    }

    // Update is called once per frame
    public void Update()
    {
        bool active = false;
        
        // Stops at the first active trigger; an empty list means no rendering.
        foreach(MusicTrigger mt in musicTriggers)
        {
            if (mt.active)
            {
                active = true;
                break;
            }
        }

        SetRender(active);
    }

    public void SetRender(bool render)
    {
        // Without testingOn, rendering stays off no matter how many triggers are active.
        rendering = render && testingOn;
        
        // affectStarting is kept while the framerate counter is shown.
        if (!rendering && affectStarting && !MainScript.framerateCounter)
        {
            SetAffectStarting(false);
        }
    }

    public void SetAffectStarting(bool _affectStarting)
    {
        affectStarting = _affectStarting;
    }

    public void Awake()
    {
        mrt = this;
    }

    public void OnDestroy()
    {
        if (mrt == this)
            mrt = null;
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }
}
