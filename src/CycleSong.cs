/// <summary>
/// Beat timing of a song: the length of one beat and how many beats apart the lights come on.
/// </summary>
[System.Serializable]
public class CycleSong {
    public float beatTimeMax;
    public int lightUpInterval;
}
