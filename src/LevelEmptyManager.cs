using System.Collections.Generic;
using UnityEngine;

public class LevelEmptyManager : MonoBehaviour
{
    public static LevelEmptyManager manager;
    public List<LevelEmptyScript> empties;
    public bool levelsLoaded;
    public float showLevelsTimer;
    public float showLevelsTimerMax;

    // Start is called before the first frame update
    public void Start()
    {
        // LevelEmptyScript.Start registers through this field, so this Start must run first.
        manager = this;
    }

    // Update is called once per frame
    public void Update()
    {
        
    }
}
