/*
 * Adds a pause-menu entry that shows the current language and, each time it is selected, moves to
 * the next language, wrapping to the first, then saves the setting. Start maps each Language value
 * to its position and back, and SetLanguage steps through those maps.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Linq;

public class LanguageOption : MonoBehaviour
{
    public PauseOption po;
    public Dictionary<Language, int> languageIndexes;
    public Dictionary<int, Language> languages;

    // Start is called before the first frame update
    public void Start()
    {
        int index = 0;
        languages = new Dictionary<int, Language>();
        languageIndexes = new Dictionary<Language, int>();
        List<string> langStrings = new List<string>();

        // Enum.GetValues returns the values in ascending numeric order, so index 0 is the lowest
        // Language value.
        foreach (Language lang in System.Enum.GetValues(typeof(Language)))
        {
            langStrings.Add(lang.ToString());
            languageIndexes[lang] = index;
            languages[index] = lang;
            index++;
        }

        // The label upper-cases only the first character of the language name and keeps the rest
        // as it is.
        po.AddOption($"<sprite=9>Language: {TextSystem.instance.languages[SettingsSaver.saveData.LanguageOption].ToString().First().ToString().ToUpper() + TextSystem.instance.languages[SettingsSaver.saveData.LanguageOption].ToString().Substring(1)}", SetLanguage);
    }

    public void SetLanguage()
    {
        int nextIndex = languageIndexes[(Language)SettingsSaver.saveData.LanguageOption] + 1;
        // With three languages, index 2 becomes 3, which wraps back to 0.
        if (nextIndex >= TextSystem.instance.languages.Count)
        {
            nextIndex = 0;
        }
        SettingsSaver.saveData.LanguageOption = (int)languages[nextIndex];
        TextSystem.instance.SetLanguage(nextIndex);
        po.texts[po.currentOption].text = $"<sprite=9>Language: {TextSystem.instance.languages[SettingsSaver.saveData.LanguageOption].ToString().First().ToString().ToUpper() + TextSystem.instance.languages[SettingsSaver.saveData.LanguageOption].ToString().Substring(1)}";
        SettingsSaver.Save();
    }

    public void Awake()
    {
        
    }

    public void OnDestroy()
    {
        
    }

    public void Update()
    {
        
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }
}
