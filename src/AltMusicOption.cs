/*
 * Shows a localized label for an options row and saves its slider as an integer setting, both
 * keyed by the GameObject's name. Update finds the PauseOption lazily and refreshes the label
 * whenever TextSystem switches language. SetAltMusic saves the value and then notifies
 * PauseOption.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AltMusicOption : MonoBehaviour
{
    public PauseOption po;
    public Language currentLanguage;
    //Start
    public void Start()
    {
        SetStrings();
    }
    //Update
    public void Update()
    {
        if (po == null)
            po = Object.FindObjectOfType<PauseOption>();
        // Comparing with the cached language means the text lookup runs once per language change
        // rather than every frame.
        if (currentLanguage != TextSystem.instance.currentLanguage)
        {
            currentLanguage = TextSystem.instance.currentLanguage;
            SetStrings();
        }
    }
    //Set Proper Strings
    public void SetStrings()
    {
        GetComponentInChildren<TextMeshProUGUI>().text = TextSystem.instance.GetText(gameObject.name);
    }
    //Set the value
    public void SetAltMusic()
    {
        // The cast truncates the slider value, so 2.7 is stored as 2.
        PlayerPrefs.SetInt(gameObject.name, (int)GetComponentInChildren<Slider>().value);
        po.SetAltMusic();
    }

    //Awake
    public void Awake()
    {
    }
    //OnDestroy
    public void OnDestroy()
    {
    }
    //OnEnable
    public void OnEnable()
    {
    }
    //OnDisable
    public void OnDisable()
    {
    }
}
