using UnityEngine;

/// <summary>
/// The effect material and the camera it was found on, shared by the pixel cameras.
/// </summary>
public static class CameraSettings
{
    public static Material settingsMat;
    public static Camera settingsCam;
}
