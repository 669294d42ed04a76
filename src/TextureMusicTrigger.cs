using UnityEngine;

/// <summary>
/// Texture shown at a timestamp in a music track, fired once.
/// </summary>
[System.Serializable]
public class TextureMusicTrigger {
    public int track;
    public float timestamp;
    public Texture tex;
    public bool triggered;
}
