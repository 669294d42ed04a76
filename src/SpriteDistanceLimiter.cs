using UnityEngine;

public class SpriteDistanceLimiter : MonoBehaviour
{
    public float distance;
    public SpriteRenderer sr;

    // Start is called before the first frame update
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        // Size is zeroed first, so bounds are measured after the reset.
        sr.size = new Vector2(0, 0);
        if (sr.bounds.size.y < distance * 2)
        {
            // The height is halved. The width is fixed at 1.
            sr.size = new Vector2(1, sr.bounds.size.y / 2);
        }
        // Tiled mode is used only while there is a height. At zero it falls back to Simple.
        if (sr.bounds.size.y > 0)
        {
            sr.drawMode = SpriteDrawMode.Tiled;
        }
        else
        {
            sr.drawMode = SpriteDrawMode.Simple;
        }
    }
}
