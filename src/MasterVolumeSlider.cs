/// <summary>
/// The master volume, from 0 to 1.
/// </summary>
public static class MasterVolumeSlider
{
    public static float vol = 1;
}
