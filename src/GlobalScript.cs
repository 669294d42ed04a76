using UnityEngine;

/// <summary>
/// Menu-facing settings: the confirm button, volume, quality, v-sync, full screen, resolution and
/// invert-Y steps. GetInstance returns the live instance, set in Awake.
/// </summary>
public class GlobalScript : MonoBehaviour
{
    static GlobalScript instance;

    public LevelManager curLevel { get { return LevelManager.levelManager; } }

    public Language lastLanguage;
    public string[] translatedText;

    public static GlobalScript GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// True on the frame the confirm button is pressed.
    /// </summary>
    public bool forward()
    {
        return Input.GetButtonDown("Submit");
    }

    public void ChangeVolume(bool up)
    {
        MasterVolumeSlider.vol = Mathf.Clamp01(MasterVolumeSlider.vol + (up ? 0.01f : -0.01f));
    }

    public void QualityIncrease()
    {
        MainScript.SetQuality(QualitySettings.GetQualityLevel() + 1);
    }

    public void QualityDecrease()
    {
        MainScript.SetQuality(QualitySettings.GetQualityLevel() - 1);
    }

    public void VsyncIncrease()
    {
        QualitySettings.vSyncCount = 1;
    }

    public void VsyncDecrease()
    {
        QualitySettings.vSyncCount = 0;
    }

    public void FullscreenIncrease()
    {
        Screen.fullScreen = true;
    }

    public void FullscreenDecrease()
    {
        Screen.fullScreen = false;
    }

    /// <summary>
    /// Steps the "Resolution" pref that ResolutionOptions reads, within 0..3.
    /// </summary>
    public void ResolutionIncrease()
    {
        PlayerPrefs.SetInt("Resolution", Mathf.Clamp(PlayerPrefs.GetInt("Resolution") + 1, 0, 3));
    }

    public void ResolutionDecrease()
    {
        PlayerPrefs.SetInt("Resolution", Mathf.Clamp(PlayerPrefs.GetInt("Resolution") - 1, 0, 3));
    }

    public void InvertYIncrease()
    {
        PlayerPrefs.SetInt("InvertY", 1);
    }

    public void InvertYDecrease()
    {
        PlayerPrefs.SetInt("InvertY", 0);
    }

    //Awake
    public void Awake()
    {
        instance = this;
    }

    //OnDestroy
    public void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }
}
