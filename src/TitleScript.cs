using UnityEngine;

public class TitleScript : MonoBehaviour
{
    /// <summary>
    /// The static field is never assigned in the shown code.
    /// </summary>
    public static TitleScript titleScript;
    public Transform camPos, camLook;
    public float scaleSpeedMod;
}
