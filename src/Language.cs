/// <summary>
/// Four text languages; VsyncOption casts a value to index translatedText.
/// </summary>
public enum Language {
    English,
    Japanese,
    French,
    UwU
};
