using UnityEngine;

public class TitleScript : MonoBehaviour
{
    /// <summary>
    /// Nothing assigns this static field, so it stays null.
    /// </summary>
    public static TitleScript titleScript;
    public Transform camPos, camLook;
    public float scaleSpeedMod;
}
