using UnityEngine;

/// <summary>
/// Takes a screen-sized picture of a camera as a Sprite; screenshot is true while it renders.
/// </summary>
public static class ScreenShotScript
{
    public static bool screenshot;

    public static Sprite Screenshot(this Camera cam)
    {
        screenshot = true;
        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
        cam.targetTexture = rt;
        cam.Render();
        RenderTexture.active = rt;
        Texture2D tex = new Texture2D(Screen.width, Screen.height);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();
        cam.targetTexture = null;
        RenderTexture.active = null;
        Object.Destroy(rt);
        screenshot = false;
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }
}
