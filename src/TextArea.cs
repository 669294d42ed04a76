/*
 * Keeps a help text box in the saved language: Update calls SetText whenever the saved language
 * differs from the last one applied, and the collection's lookups index by language.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TextArea : MonoBehaviour
{
    public List<TextAssetTranslation> texts;
    public TextMeshProUGUI textBox;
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
            SetText();
            currentLanguage = (Language)PlayerPrefs.GetInt("Language");
        }
    }
    public void SetText()
    {
        // The saved language picks the list entry and the saved help value picks the item inside
        // it; keys never saved read 0.
        textBox.text = texts[PlayerPrefs.GetInt("Language")].translations[PlayerPrefs.GetInt("Help")].GetText();
    }
}
[System.Serializable]
public class TranslationCollection : ScriptableObject
{
    public List<Translation> translations;
    public List<string> translationsDefault;
    public string GetText(Language l)
    {
        return translations[(int)l].text;
    }
    public string GetText()
    {
        return translations[PlayerPrefs.GetInt("Language")].text;
    }
}
