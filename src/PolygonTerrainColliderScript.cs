using UnityEngine;

public class PolygonTerrainColliderScript : MonoBehaviour
{
    public bool smoothTerrain;
    public bool resetTerrain;
    public int size;
    /// <summary>
    /// Only the field declarations are shown for this collider component.
    /// </summary>
    public int accuracy;

    public PolygonCollider2D col;
    public Terrain ground;
    public TerrainData startData;
}
