using UnityEngine;

/// <summary>
/// Texture shown at a timestamp in a music track, fired once.
/// </summary>
public class TextureMusicTrigger : MonoBehaviour {
    public int track;
    public float timestamp;
    public Texture tex;
    public bool triggered;

    public void Update() {
        // Fires once the music looper plays track at or past timestamp.
        if (MusicLooper.looper != null && MusicLooper.looper.currentTrack == track && MusicLooper.looper.MusicPlaying() && MusicLooper.looper.GetPosition() >= timestamp)
            triggered = true;
    }
}
