/*
 * Serializable save record: per-level data keyed by string, tutorial progress, language option.
 */
using System.Collections.Generic;

[System.Serializable]
public class SaveData {
    public Dictionary<string, LevelSaveData> levelData;
    public float gpTutorialProgress;
    public bool moustachesTutorialCompleted;
    public int LanguageOption;
}
