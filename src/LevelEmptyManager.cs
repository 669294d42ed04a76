using System.Collections.Generic;
using UnityEngine;

public class LevelEmptyManager : MonoBehaviour
{
    public static LevelEmptyManager manager;
    public List<LevelEmptyScript> empties;
    public bool levelsLoaded;
    public float showLevelsTimer;
    public float showLevelsTimerMax;

    // Awake runs before any Start
    public void Awake()
    {
        // LevelEmptyScript.Start registers through this field, so it is set in Awake.
        manager = this;
    }

    // Update is called once per frame
    public void Update()
    {
        
    }
}
