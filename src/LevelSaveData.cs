/*
 * Serializable record of one level's results: completion and goal flags plus a best time.
 */
using UnityEngine;

[System.Serializable]
public class LevelSaveData
{
    public string levelName{get;set;}
    public string r;
    public bool levelComplete;
    public bool stacheQuota;
    public bool allBubbas;
    public bool zeroDeaths;
    public bool caseClosed;
    public float bestTime;
}
