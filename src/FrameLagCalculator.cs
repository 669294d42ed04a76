using UnityEngine;

/// <summary>
/// Holds the frame-lag setting and stores it under the "FrameLag" pref.
/// </summary>
public class FrameLagCalculator : MonoBehaviour
{
    public static FrameLagCalculator calc;

    public float frameLag;

    public void SaveSettings()
    {
        PlayerPrefs.SetFloat("FrameLag", frameLag);
    }

    //Awake
    public void Awake()
    {
        calc = this;
    }

    //OnDestroy
    public void OnDestroy()
    {
        if (calc == this)
            calc = null;
    }
}
