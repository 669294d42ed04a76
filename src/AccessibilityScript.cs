/// <summary>
/// Accessibility settings that MainScript saves.
/// </summary>
public static class AccessibilityScript
{
    public static bool blurOn, shiftHeld;
}
