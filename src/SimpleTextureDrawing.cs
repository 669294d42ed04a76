using UnityEngine;

/// <summary>
/// Draws a line pattern into every RenderTexture loaded in memory and previews them in a row
/// through immediate-mode GUI.
/// </summary>
public class SimpleTextureDrawing : MonoBehaviour
{
    public Material aMaterial;
    public RenderTexture[] aTextures;

    //Draw UI and Texture with OnGui
    public void OnGUI ()
    {
        //Canvas for drawing UI and OnGui
        Rect rtPreview = new Rect (10, 10, 256, 256);
        //Draw the textures side by side
        if (aTextures != null)
            foreach (RenderTexture renderTexture in aTextures)
                if (renderTexture != null)
                {
                    // Each preview is 256 by 256 pixels, so the next texture starts 256 pixels
                    // further right.
                    GUI.DrawTexture(rtPreview, renderTexture);
                    rtPreview.x += rtPreview.width;
                }
    }
    
    //Start
    public virtual void Start ()
    {
        //Create the Material if missing and collect the textures to change
        if (aMaterial == null)
            aMaterial = new Material(Shader.Find ("Particles/Additive"));
        // Collects every loaded RenderTexture, including ones not referenced by this object.
        RenderTexture[] loadedTextures = Resources.FindObjectsOfTypeAll<RenderTexture> ();
        //Clear the textures; Make every texel black
        aTextures = new RenderTexture[loadedTextures.Length];
        int aIndex = 0;
        foreach (RenderTexture renderTexture in loadedTextures)
        {
            //Save them to their own names
            renderTexture.wrapMode = TextureWrapMode.Repeat;
            // The name joins width and height with no separator, so a 256 by 256 texture becomes
            // "Texture_0256256" and different sizes can share a name.
            renderTexture.name = "Texture_0" + renderTexture.width.ToString() + renderTexture.height.ToString ();
            aTextures [aIndex] = renderTexture;
            //Clear
            RenderTexture tempRT = RenderTexture.active;
            // GL.Clear acts on the active target, so the texture is made active and the previous
            // target is restored afterwards.
            RenderTexture.active = renderTexture;
            GL.Clear(true, true, new Color(0f, 0f, 0f, 0f));
            RenderTexture.active = tempRT;
            aIndex++;
        }
        //Draws a saw-tooth line once for every texture
        foreach (RenderTexture renderTexture in loadedTextures)
        {
            //Draw the line
            RenderTexture tempRT = RenderTexture.active;
            RenderTexture.active = renderTexture;
            GL.PushMatrix();
            // Pixel coordinates with y flipped: (0,0) is the top-left corner and the height is the
            // bottom edge.
            GL.LoadPixelMatrix(0, renderTexture.width, renderTexture.height, 0);
            //Draw color line
            {
                aMaterial.SetPass(0);
                GL.Begin(GL.LINES);
                // Emits one line segment per pixel column; xn stays in [0,1) because i is below
                // the width.
                for (float i = 0.0f; i < renderTexture.width; i += 1.0f)
                {
                    float xn = i / renderTexture.width;
                    float nextX = i + 1.0f;
                    // For xn under 0.25 or from 0.75 up, each segment rises from the top edge to
                    // the bottom edge; between them it falls from the bottom edge to the top edge.
                    if (xn - (int)xn < 0.25f)
                        GL.Vertex3(i, 0f, 0f);
                    else if (xn - (int)xn < 0.75f)
                        GL.Vertex3(i, renderTexture.height, 0f);
                    else
                        GL.Vertex3(i, 0f, 0f);
                    if (xn - (int)xn < 0.25f || xn - (int)xn >= 0.75f)
                        GL.Vertex3(nextX, renderTexture.height, 0f);
                    else
                        GL.Vertex3(nextX, 0f, 0f);
                }
                GL.End();
            }
            GL.PopMatrix();
            RenderTexture.active = tempRT;
        }
    }
    
    //Unity Functions
    public virtual void Awake ()
    {
    }
    public virtual void OnDestroy ()
    {
    }
    public virtual void Update ()
    {
    }
    public virtual void OnEnable ()
    {
    }
    public virtual void OnDisable ()
    {
    }
}
