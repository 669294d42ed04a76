using UnityEngine;

/// <summary>
/// Converts the playback time into a frame index within the beat cycle that CycleManager uses.
/// </summary>
public class MusicCycleScript : MonoBehaviour
{
    public AudioSource musicSource;

    public int numNotes;
    public int samplesPerBeat;
    public float bpm;
    public float timePerBeat;

    public CycleManager cm;

    public static MusicCycleScript musicCycle;

    // Use this for initialization
    public void Start()
    {
        // Converts tempo to seconds per beat. For example, 120 bpm gives 0.5 seconds.
        timePerBeat = 60 / bpm;
        // Multiplies in place, so running Start again would compound the value.
        samplesPerBeat *= (int)cm.numFrames;
    }

    // Update is called once per frame
    public void Update()
    {
        if (musicSource != null)
        {
            // Start has made samplesPerBeat the length of the whole cycle, so playback time wraps
            // every samplesPerBeat seconds and is divided into frame units. For example, with 4
            // frames and a cycle of 8, a time of 9 gives 1 mod 8 over 2, which is 0.5.
            cm.frameNumberFixed = (musicSource.time % samplesPerBeat) / (samplesPerBeat / cm.numFrames);
        }
    }

    public void Awake()
    {
        musicCycle = this;
    }

    public void OnDestroy()
    {
        if (musicCycle == this)
            musicCycle = null;
    }

    public void OnEnable()
    {
        
    }

    public void OnDisable()
    {

    }
}
