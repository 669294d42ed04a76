using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the current language and looks up translated text. textData has one line per key:
/// the key, then the text in each language in Language order, separated by tabs.
/// </summary>
public class TextSystem : MonoBehaviour
{
    public static TextSystem instance;

    public TextAsset textData;
    public Language currentLanguage;
    public List<Language> languages;

    public event System.Action<bool> changeLanguage;

    public void SetLanguage(int i)
    {
        currentLanguage = languages[i];
        MainScript.language = currentLanguage;
        PlayerPrefs.SetInt("Language", (int)currentLanguage);
        changeLanguage?.Invoke(false);
        Observer.UpdateText();
    }

    /// <summary>
    /// The current language's text for key, or the key itself when it has none.
    /// </summary>
    public string GetText(string key)
    {
        int column = (int)currentLanguage + 1;
        foreach (string line in textData.text.Split('\n'))
        {
            string[] columns = line.Split('\t');
            if (columns[0] == key && column < columns.Length)
                return columns[column];
        }
        return key;
    }

    //Awake
    public void Awake()
    {
        instance = this;
        currentLanguage = (Language)PlayerPrefs.GetInt("Language");
        MainScript.language = currentLanguage;
        languages = new List<Language>((Language[])System.Enum.GetValues(typeof(Language)));
    }
}
