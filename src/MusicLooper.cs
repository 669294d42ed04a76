/*
 * Plays level music through one AudioSource. SetMusic selects the track and looping and stops
 * playback. Update then starts the selected clip, and restarts a finished one, while canPlayNext
 * is set. SetVictory queues one non-looping play of the victory clip. An optional fade lowers the
 * volume in real time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MusicLooper : MonoBehaviour
{
    public static MusicLooper looper = null;

    public List<MusicTrack> musicTracks;

    public int currentTrack;

    public AudioClip victoryMusic;

    public bool looping;

    public bool fadeOut;

    public int currentPosition;

    public AudioSource aSource;

    public bool victory;

    public bool canPlayNext;

    public void Start()//initialization
    {

    }

    public void Update()//called once every frame
    {
        if (fadeOut)
        {
            // Dividing by timeScale cancels the scaling of deltaTime, so the fade runs at 0.6 per
            // second of real time, even in slow motion.
            aSource.volume -= 0.01f * 60 * Time.deltaTime / Time.timeScale;
            if (aSource.volume <= 0)
            {
                fadeOut = false;
            }
        }

        // Copied every frame, so looping set by SetMusic reaches the source.
        aSource.loop = looping;

        // Starts a set track, and restarts a finished one, only while canPlayNext is on (SetMusic
        // and SetVictory turn it on).
        if (!aSource.isPlaying && canPlayNext)
        {
            // Victory music plays once, without looping; clearing victory and canPlayNext stops it
            // from retriggering.
            if (victory)
            {
                victory = false;
                canPlayNext = false;
                currentTrack = 1;
                aSource.loop = false;
                aSource.clip = victoryMusic;
                aSource.Play();

                return;
            }

            // Stops replay when the track index is past the list and looping is off, or when the
            // victory slot (-1) is selected and a clip is already loaded.
            if (aSource.clip != null && ((musicTracks.Count > 0 && musicTracks.Count <= currentTrack && !looping) || currentTrack == -1))
                return;

            // Tracks above index 1 always loop; tracks 0 and 1 keep the looping setting.
            if (currentTrack > 1)
                aSource.loop = true;

            StopMusic();
            aSource.Play();
        }
    }

    public void SetMusic(int track)
    {
        SetMusic(track, 1); 
    }

    public void SetMusic(int track, float volume)
    {
        victory = false;
        canPlayNext = true;

        currentTrack = track;

        // The looping flag is updated only when the track is not one of the stop cases checked in
        // Update. Track 1 then plays once, and tracks above 1 repeat.
        if (!(aSource.clip != null && ((musicTracks.Count > 0 && musicTracks.Count <= currentTrack && !looping) || currentTrack == -1)))
        {
            if (currentTrack > 1)
                looping = true;
            else if (currentTrack == 1)
                looping = false;
        }

        StopMusic();

        // With no tracks, or track -1, the victory clip is loaded instead.
        if (musicTracks.Count == 0 || currentTrack == -1)
        {
            aSource.clip = victoryMusic;
            aSource.volume = volume;
            return;
        }

        // An index outside the list, or a null entry, leaves the previous clip loaded.
        if (currentTrack >= 0 && currentTrack < musicTracks.Count && musicTracks[currentTrack] != null)
            aSource.clip = musicTracks[currentTrack].clip;

        aSource.volume = volume;
    }

    public void SetVictory()
    {
        // SetMusic stops playback, so the next Update sees the source idle and plays the victory
        // clip.
        SetMusic(1);

        victory = true;
        canPlayNext = true;
    }

    public bool MusicPlaying()
    {
        return aSource.isPlaying;
    }   

    public void StopMusic()
    {
        aSource.Stop();
    }

    public float GetPosition()
    {
        return aSource.time;
    }

    public void Awake()//used for gameobject awake
    {
        // The music cycle is linked only if its Awake ran first; otherwise this source is not
        // linked here.
        looper = this;

        if (MusicCycleScript.musicCycle != null)
            MusicCycleScript.musicCycle.musicSource = aSource;
    }

    public void OnDestroy()//(application quit) called when gameobject removed
    {
        if (looper == this)
            looper = null;
    }

    public void OnEnable()//called when gameobject turned on
    {
        
    }

    public void OnDisable()//called when gameobject turned off
    {
        
    }
}
