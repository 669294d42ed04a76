/// <summary>
/// The music volume, from 0 to 1.
/// </summary>
public static class MusicVolumeSlider
{
    public static float vol = 1;
}
