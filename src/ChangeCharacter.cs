using UnityEngine;

/// <summary>
/// Applies the character chosen in the options to CharacterPack.
/// </summary>
public class ChangeCharacter : MonoBehaviour
{
    //Start
    public void Start()
    {
        CharacterPack.currentChar = PlayerPrefs.GetInt("CurrentCharacter");
    }
}
