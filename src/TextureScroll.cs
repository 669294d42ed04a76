using UnityEngine;

public class TextureScroll : MonoBehaviour
{
    /// <summary>
    /// Nothing in this class uses these fields.
    /// </summary>
    public Renderer rend;
    public Material mat;
    public float xSpeed;
    public float ySpeed;
}
