/*
 * Binds one language to a text asset and its translation collections.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct TextAssetTranslation {
    public Language language;
    public TextAsset text;
    public List<TranslationCollection> translations;
}
