/*
 * Any 2D collider entering the trigger switches the looped music to musicTrack at the given volume
 * and restarts the music cycle at frame zero.
 */
using UnityEngine;

public class MusicChangeTrigger : MonoBehaviour
{
    public int musicTrack;
    public float volume;

    // Use this for initialization
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (MusicLooper.looper != null)
        {
            MusicLooper.looper.SetMusic(musicTrack, volume);
        }

        // Resetting the frame keeps beat-synced objects aligned with the newly started track.
        if (MusicCycleScript.musicCycle != null)
            MusicCycleScript.musicCycle.cm.frameNumber = 0;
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
