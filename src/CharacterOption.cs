/*
 * Shows the current character's icon and the active pack's name and author, redrawing whenever
 * CharacterPack.currentChar changes. PauseOption is looked up lazily in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

public class CharacterOption : MonoBehaviour
{
    public Image charSprite;
    public List<Sprite> charIcons;
    public PauseOption po;
    public int lastChar;

    //Start
    public void Start()
    {
        SetCharacter();
    }
    //Update
    public void Update()
    {
        if (po == null)
            po = Object.FindObjectOfType<PauseOption>();
        if (lastChar != CharacterPack.currentChar)
        {
            lastChar = CharacterPack.currentChar;
            SetCharacter();
        }
    }
    //Sets the image to the proper sprite
    public void SetCharacter()
    {
        // currentChar indexes charIcons directly, so the list needs an entry for every character
        // index.
        charSprite.sprite = charIcons[CharacterPack.currentChar];
        // name here is the pack GameObject's name; a pack named X by author Y reads "X - by Y".
        GetComponentInChildren<TextMeshProUGUI>().text = CharacterPack.activePack.name + " - by " + CharacterPack.activePack.author;
    }
    //Awake
    public void Awake()
    {
    }
    //OnDestroy
    public void OnDestroy()
    {
    }
    //OnEnable
    public void OnEnable()
    {
    }
    //OnDisable
    public void OnDisable()
    {
    }
}
