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
}
