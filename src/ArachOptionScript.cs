/*
 * Like the alt-music row, it labels itself through TextSystem using its GameObject name and stores
 * its slider under that same name in PlayerPrefs, re-fetching the label when the language changes.
 * Unlike that row, SetArach only saves and never calls PauseOption.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ArachOptionScript : MonoBehaviour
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
    public void SetArach()
    {
        // The value is truncated to int before saving, and the key is the GameObject name, so
        // renaming the object changes which setting it writes.
        PlayerPrefs.SetInt(gameObject.name, (int)GetComponentInChildren<Slider>().value);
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
