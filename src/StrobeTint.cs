using UnityEngine;

/// <summary>
/// The colours MusicStrobe tints this object between.
/// </summary>
public class StrobeTint : MonoBehaviour
{
    public Color startColor, endColor;
}
