/// <summary>
/// Visual effect settings that MainScript saves.
/// </summary>
public static class EffectsManager
{
    public static bool master, chroma, pixelation, VR, FXAA, higherQuality, resetQualityOnLoad, tonemapping, borderless;
}
