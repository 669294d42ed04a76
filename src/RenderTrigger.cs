/*
 * Serializable flags plus an int timeStamp; plain data with no behavior.
 */
using UnityEngine;

[System.Serializable]
public class RenderTrigger {
    public bool duringLooping;
    public int timeStamp;
    public bool render;
    public bool affectStarting;
    public bool triggered;
}
