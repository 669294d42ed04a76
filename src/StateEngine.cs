using TMPro;
using UnityEngine;

/// <summary>
/// Draw and fade state of a drawn object, with its respawn timing.
/// </summary>
public class StateEngine : MonoBehaviour
{
    public TextMeshProUGUI stacheText;

    public bool activated, canRespawn, isDrawn;
    public float waitTilRespawn;

    public void Draw()
    {
        isDrawn = true;
    }

    public void Fade()
    {
        isDrawn = false;
    }
}
