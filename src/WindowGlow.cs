/// <summary>
/// Brightness settings that MainScript saves.
/// </summary>
public static class WindowGlow
{
    public static float glow = 1;
    public static bool otherContrastSlider;
}
