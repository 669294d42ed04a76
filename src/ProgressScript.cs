using UnityEngine;

/// <summary>
/// The level's progress: the player's mood, death flag, last checkpoint and arrow warning timing.
/// </summary>
public class ProgressScript : MonoBehaviour
{
    public static ProgressScript activeScript;

    public JoyState joy;
    public bool dead;
    public int lastCheckpoint;
    public float arrowWarnTime, arrowWarnStart;

    //Awake
    public void Awake()
    {
        activeScript = this;
    }

    //OnDestroy
    public void OnDestroy()
    {
        if (activeScript == this)
            activeScript = null;
    }
}
