/// <summary>
/// The effects volume, from 0 to 1.
/// </summary>
public static class EffectsVolumeSlider
{
    public static float vol = 1;
}
