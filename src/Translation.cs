/// <summary>
/// Holds one language and the text written in it.
/// </summary>
[System.Serializable]
public struct Translation {
    public Language language;
    public string text;
}
