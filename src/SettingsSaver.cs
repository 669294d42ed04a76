using UnityEngine;

/// <summary>
/// The settings save data, starting from the "Language" pref; Save writes it back.
/// </summary>
public static class SettingsSaver
{
    public static SaveData saveData = new SaveData { LanguageOption = PlayerPrefs.GetInt("Language") };

    public static void Save()
    {
        PlayerPrefs.SetInt("Language", saveData.LanguageOption);
        PlayerPrefs.Save();
    }
}
