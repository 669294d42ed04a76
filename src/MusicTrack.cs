/*
 * Pairs an audio clip with an int nextTrack, serializable for editing.
 */
using UnityEngine;

[System.Serializable]
public class MusicTrack {
    public AudioClip clip;
    public int nextTrack;
}
