/*
 * Counts beats for the current song: each frame it adds elapsed time to measureTimer and bumps
 * currentBeat once the timer passes the song's beatTimeMax. It also copies its currentNode up to
 * an optional parent each frame.
 */
using UnityEngine;

public class CycleManager : MonoBehaviour
{
    public CycleManager parentCycle;
    public int currentNode;
    public static float frameSpeed = 1;
    public float frameNumber, numFrames, frameNumberFixed, measureTimer;
    public int currentBeat;
    public bool lightUp;
    public CycleSong currentSong;
    //Start
    public void Start()
    {
    }
    //Update
    public void Update()
    {
        // A parent that has its own parent copies the value further up during its own Update.
        if (parentCycle != null)
            parentCycle.currentNode = currentNode;

        // The beat clock: each beatTimeMax of time counts currentBeat one up.
        frameNumber = frameNumberFixed;
        measureTimer += Time.deltaTime;
        if (measureTimer >= currentSong.beatTimeMax)
        {
            // Subtracting keeps the overshoot: with a beatTimeMax of 0.5, a timer of 0.52 becomes
            // 0.02. At most one beat is counted per frame.
            measureTimer -= currentSong.beatTimeMax;
            currentBeat++;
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
}
