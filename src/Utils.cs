using UnityEngine;

/// <summary>
/// Device helpers.
/// </summary>
public static class Utils
{
    /// <summary>
    /// The engine vibrates for a fixed time, so ms is not used.
    /// </summary>
    public static void Vibrate(int ms)
    {
        Handheld.Vibrate();
    }
}
