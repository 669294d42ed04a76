using UnityEngine;

public class PolygonTerrainColliderScript : MonoBehaviour
{
    public bool smoothTerrain;
    public bool resetTerrain;
    public int size;
    /// <summary>
    /// This component only holds the collider's settings.
    /// </summary>
    public int accuracy;

    public PolygonCollider2D col;
    public Terrain ground;
    public TerrainData startData;
}
