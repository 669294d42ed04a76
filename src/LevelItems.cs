using UnityEngine;

/// <summary>
/// Per-level settings: the level's colour and the difficulty range of its spawners.
/// </summary>
[System.Serializable]
public class LevelItems
{
    public Color color;
    public float difficulty, minDifficulty, maxDifficulty;
}
