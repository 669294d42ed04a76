/*
 * Bundles a character's animator, sounds and extra prefabs, with static fields for the active pack
 * and the current character index. The first pack to run Start becomes activePack, and other
 * scripts read its soundPitchMod, deathSounds and objects by index.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class CharacterPack : MonoBehaviour
{
    public static CharacterPack activePack;
    public static int currentChar;
    public string author;
    public RuntimeAnimatorController anim;
    public float soundPitchMod;
    public List<AudioClip> hicSounds;
    public AudioClip squishSound;
    public AudioClip edgeBounceSound;
    public AudioClip bubbaBounceSound;
    public List<AudioClip> deathSounds;
    public List<GameObject> objects;

    //Start
    public void Start()
    {
        // Later packs never replace an existing active pack here.
        if(activePack == null)
            activePack = this;
    }
    //OnDestroy
    public void OnDestroy()
    {

    }
    //Awake
    public void Awake()
    {
    }
    //Update
    public void Update()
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
