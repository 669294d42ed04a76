using UnityEngine;

/// <summary>
/// Applies the saved volumes to sound effect sources.
/// </summary>
public static class Game
{
    public static void AdjustVolume(AudioSource source)
    {
        source.volume = MasterVolumeSlider.vol * EffectsVolumeSlider.vol;
    }
}
