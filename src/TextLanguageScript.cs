using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TextLanguageScript : MonoBehaviour
{
    public List<Translation> translations;
    public Language currentLanguage;
    // Start is called before the first frame update
    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {
        if ((int)currentLanguage != PlayerPrefs.GetInt("Language"))
        {
            // Text is set before currentLanguage is updated, but SetLanguage reads the preference
            // directly, so the order does not matter.
            SetLanguage();
            currentLanguage = (Language)PlayerPrefs.GetInt("Language");
        }
    }
    public void SetLanguage()
    {
        gameObject.GetComponent<TextMeshProUGUI>().text = translations[PlayerPrefs.GetInt("Language")].text;
    }
}
