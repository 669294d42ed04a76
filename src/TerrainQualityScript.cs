using UnityEngine;

public class TerrainQualityScript : MonoBehaviour
{
    public float[] detailDist;
    public float[] detailDens;
    public Terrain terrain;

    // Start is called before the first frame update
    public void Start()
    {
        terrain = Terrain.activeTerrain;
    }

    // Update is called once per frame
    public void Update()
    {
        // A missing key reads 0, which skips the update. Values start at 1, so they index from 1
        // upward.
        if (PlayerPrefs.GetFloat("TerrainDistance") > 0)
        {
            terrain.detailObjectDistance = detailDist[(int)PlayerPrefs.GetFloat("TerrainDistance") - 1];
            // A density that was never saved reads 1, the first entry.
            terrain.detailObjectDensity = detailDens[(int)PlayerPrefs.GetFloat("TerrainDensity", 1) - 1];
        }
    }

    /// <summary>
    /// Only the preference is stored; Update applies it on the next frame.
    /// </summary>
    public void SetDetailDist(float level)
    {
        PlayerPrefs.SetFloat("TerrainDistance", level);
    }
    public void SetDetailDens(float level)
    {
        PlayerPrefs.SetFloat("TerrainDensity", level);
    }
}
