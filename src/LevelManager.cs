/*
 * Keeps per-level counters such as deaths and which bubba tokens are unlocked, and publishes
 * itself through a static reference set in Awake. Each frame it also looks up a Finish Button
 * object and, when one exists, puts a camera screenshot into its complete-screen image.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public static LevelManager levelManager;
    public float moustacheQuota;
    public int moustacheQuotaInt;
    public bool[] bubbaTokens;
    public int totalMoustaches;
    public int collectedMoustaches;
    public int collectedMoustachesSaved;
    public float collectedMoustachePercent;
    public int deaths;
    public Dictionary<string, Transform> spawnPoints;
    public GameObject tako;

    // Start is called before the first frame update
    public void Start()
    {
        
    }

    // Update is called once per frame
    public void Update()
    {
        // GameObject.Find runs every frame and finds only active objects, so the screenshot is
        // refreshed on every frame while the button is active.
        GameObject finishButton = GameObject.Find("Finish Button");
        if (finishButton != null)
        {
            SpriteRenderer levelImageInCompleteScreen = finishButton.transform.Find("CompleteScreen").Find("LevelScreenshot").GetComponent<SpriteRenderer>();
            // 36/300 gives a scale of 0.12 on x and y.
            levelImageInCompleteScreen.transform.localScale = new Vector3(36f / 300f, 36f / 300f, 1f);
            levelImageInCompleteScreen.sprite = FindObjectOfType<Camera>().Screenshot();
        }
    }

    public void SaveCollectedMoustaches()
    {
        
    }

    public void AddDeath()
    {
        deaths += 1;
    }

    /// <summary>
    /// The first index of bubbaTokens still locked, or the last index when all are unlocked.
    /// </summary>
    public int GetUnlockedTokenNum()
    {
        for (int i = 0; i < bubbaTokens.Length; i++)
        {
            if (!bubbaTokens[i])
                return i;
        }
        // For {true, false, false} the loop returns 1. For {true, true} this line returns 1. An
        // empty array gives -1.
        return bubbaTokens.Length - 1;
    }

    public void UnlockToken(int i)
    {
        // An index outside the array throws IndexOutOfRangeException.
        bubbaTokens[i] = true;
    }

    public void Awake()
    {
        levelManager = this;
    }

    public void OnDestroy()
    {
        // Clearing only when the reference still points here keeps a newer manager that set itself
        // in Awake from being cleared.
        if (levelManager == this)
            levelManager = null;
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }
}
