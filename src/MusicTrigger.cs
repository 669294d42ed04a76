using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Actions to run at a time stamp in a given clip, with a flag set once fired.
/// </summary>
[System.Serializable]
public class MusicTrigger {
    public int clipNum;
    public int timeStamp;
    public bool triggered;
    public UnityEvent actions;
    public int beats;

    /// <summary>
    /// True while the music looper plays clipNum at or past timeStamp.
    /// </summary>
    public bool active {
        get {
            return MusicLooper.looper != null && MusicLooper.looper.currentTrack == clipNum && MusicLooper.looper.MusicPlaying() && MusicLooper.looper.GetPosition() >= timeStamp;
        }
    }

    /// <summary>
    /// Fires once: sets triggered and runs actions.
    /// </summary>
    public void TurnLight(Color c) {
        if (!triggered) {
            triggered = true;
            actions.Invoke();
        }
    }
}
