using UnityEngine;

public class RedFilterIntensityScript : MonoBehaviour
{
    public Transform end;
    public Transform player;
    public Renderer rend;
    public Material mat;
    public Color startColor;
    public Color endColor;
    public float alpha;
    public float maxDist;

    // Start is called before the first frame update
    public virtual void Start()
    {
        // Reading rend.material gives this renderer its own material instance, so the tint does
        // not change other objects.
        mat = rend.material;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Sums the absolute x and y gaps, so the tint follows Manhattan distance to the end point,
        // not straight-line distance.
        float distX = Mathf.Abs(player.position.x - end.position.x);
        float distY = Mathf.Abs(player.position.y - end.position.y);
        float closeness = maxDist - distX - distY;
        // Not clamped; Color.Lerp clamps t to 0..1. Example: closeness 8 with maxDist 16 gives
        // alpha 0.5.
        alpha = closeness / maxDist;
        mat.color = Color.Lerp(endColor, startColor, alpha);
    }
}
