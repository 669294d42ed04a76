/*
 * Drives a light in time with music beats from a CycleManager. While activated, it colors the
 * light from h, s and v. On beats that are a multiple of the song's light-up interval, it blinks
 * the light off and either signals the music triggers or sets the manager's lightUp flag. When
 * deactivated, it restores the start color.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightColorRandomizer : MonoBehaviour
{
    public static LightColorRandomizer lcm;
    public bool activated;
    public CycleManager cm;
    public Color startColor;
    public List<MusicTrigger> musicTriggers;
    public float h;
    public float s;
    public float v;

    public int lastBeat;
    public Light l;
    public int offBeat;

    // Start is called before the first frame update
    public void Start()
    {
        l = GetComponent<Light>();
    }

    // Update is called once per frame
    public void Update()
    {
        if (activated && cm != null)
        {
            l.color = Color.HSVToRGB(h, s, v);
            // Beats are handled only while measureTimer is within a quarter of beatTimeMax;
            // outside that window the light is switched back on.
            if (cm.measureTimer <= cm.currentSong.beatTimeMax / 4f)
            {
                // lastBeat makes each beat fire once; with lightUpInterval 2, beats 2, 4 and 6
                // blink. lightUpInterval and each trigger's beats must be nonzero, because % by
                // zero throws.
                if (lastBeat < cm.currentBeat && cm.currentBeat % cm.currentSong.lightUpInterval == 0)
                {
                    l.enabled = false;
                    if (musicTriggers.Count > 0)
                    {
                        for(int i = 0; i < musicTriggers.Count; i++)
                        {
                            if (cm.currentBeat % musicTriggers[i].beats == 0)
                            {
                                musicTriggers[i].TurnLight(startColor);
                            }
                        }
                    }
                    else
                    {
                        cm.lightUp = true;
                    }
                    lastBeat = cm.currentBeat;
                }
                // With offBeat 1, a blink on beat 4 ends on beat 5, which also clears lightUp.
                if (l.enabled == false && lastBeat + offBeat <= cm.currentBeat)
                {
                    l.enabled = true;
                    cm.lightUp = false;
                }
            }
            else if (l.enabled == false)
            {
                l.enabled = true;
            }
        }
        else if (l.color != startColor)
        {
            l.color = startColor;
            l.enabled = true;
        }
    }

    public void SetActivated(bool _activated)
    {
        activated = _activated;
    }

    public void Awake()
    {
        
    }

    public void OnDestroy()
    {
        
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }
}
