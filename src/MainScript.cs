/*
 * Central game-state component, reached through the static main field. Many of its static fields
 * hold settings and flags that other scripts read or set. Each frame it advances levelTime and
 * handles the F1 (framerate counter) and F3 (fullscreen) keys. MoustacheScript records collected
 * pickups in moustachePositions, and AddMoustache checks that list so a collected moustache is not
 * spawned again. ResetLevel and ResetPickups return pickups and other level objects to their
 * starting state. SaveSaveData writes the current settings to PlayerPrefs and needs main,
 * MusicRenderTrigger.mrt, saveData and FrameLagCalculator.calc to exist when it is called.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MainScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points at this instance, so
    /// destroying an older copy does not null a newer one.
    /// </summary>
    public static MainScript main;

    public static bool reset = false;
    public bool doReset = false;

    public static bool loading = false;

    public static bool victory = false;

    public GameObject moustachePrefab;

    /// <summary>
    /// Positions are compared with Unity's Vector3 ==, which treats vectors within a tiny distance
    /// of each other as equal. A moustache therefore counts as collected only if it is respawned at
    /// practically the same position.
    /// </summary>
    public List<Vector3> moustachePositions;
    /// <summary>
    /// Holds only the instances created by AddMoustache. ResetLevel revives them and then empties
    /// the list, so a later reset does not touch them again.
    /// </summary>
    public List<GameObject> moustaches;

    public bool showGPtut;

    //fps related
    public float levelTime;
    public int windowWidth, windowHeight;
    public static bool framerateCounter = false;
    /// <summary>
    /// A value of -1 makes SetFramerateLock target the display's refresh rate instead of a fixed
    /// number.
    /// </summary>
    public static int framerateLock = 60;

    //level related
    public static Vector3 spawnPoint = Vector3.zero;
    public static string lastLevelName = "DemoLevel";

    public static bool paused;
    public static bool pauseToggled;
    public static bool lastPause;

    public float exitLevelTimer;

    public float restartTimer;
    public bool canRestart;

    public static int currentCharacter = 0;

    public static SaveData saveData;

    public static bool title;

    public static bool disableAltMusic = false;

    public static bool arachnophobiaMode = false;

    public static Language language;

    public void Start()
    {
        
    }

    public void Update()
    {
        // While the screenshot flag is set, levelTime stays pinned at zero instead of counting up.
        if (ScreenShotScript.screenshot)
        {
            levelTime = 0;
        }
        else
        {
            levelTime += Time.deltaTime;
        }
        
        if (Input.GetKeyDown(KeyCode.F1))
        {
            ToggleFramerateCounter();

            FramerateScript.framerateScript.SetActive(framerateCounter);
        }
        if (Input.GetKeyDown(KeyCode.F3))
        {
            ToggleFullScreen();
        }
    }

    public void ToggleFullScreen()
    {
        // Stores the current window size and clears the borderless flag before the switch, so the
        // windowed size can still be recalled after going to fullscreen at the native resolution.
        PlayerPrefs.SetInt("PreferredScreenWidth", Screen.width);
        PlayerPrefs.SetInt("PreferredScreenHeight", Screen.height);
        PlayerPrefs.SetInt("UsedBorderless", 0);
        PlayerPrefs.Save();
        Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
    }

    public void LateUpdate()
    {
    }

    public void OnLevelWasLoaded(int level)
    {
        lastPause = false;
        pauseToggled = false;

        reset = false;
        doReset = false;
        paused = false;
        loading = false;

        // Starts every loaded level with an empty list of collected positions, so moustaches from
        // the previous level cannot block pickups here.
        moustachePositions = new List<Vector3>();

        exitLevelTimer = 0;

        int spawnPointCount = 0;
        foreach (Vector3 v in MainScript.main.moustachePositions)
        {
            if (v == spawnPoint)
                spawnPointCount++;
        }

        for (int i = 0; i < spawnPointCount; i++)
            MainScript.main.moustachePositions.Remove(new Vector3(MainScript.spawnPoint.x, MainScript.spawnPoint.y, 0));

    }

    /// <summary>
    /// Does nothing if position is already recorded as collected, so a collected pickup is not recreated.
    /// </summary>
    public void AddMoustache(Vector3 position)
    {
        foreach (Vector3 v in moustachePositions)
        {
            if (v == position)
                return;
        }

        GameObject moustache = Instantiate(moustachePrefab);
        moustache.transform.position = position;

        moustache.SetActive(true);

        moustaches.Add(moustache);
    }

    public void ResetLevel()
    {
        //reset the removed moustaches if they were not actually collected
        foreach(GameObject g in moustaches)
        {
            // Each tracked instance must still exist and carry a MoustacheScript; a destroyed one
            // would make GetComponent fail.
            g.GetComponent<MoustacheScript>().ResetMoustache();
        }

        moustaches.Clear();

        // Calls Start on every MercyScript and ChangeCharacter in the scene to put them back in
        // their starting state.
        foreach (MercyScript m in FindObjectsOfType<MercyScript>())
        {
            m.Start();
        }

        foreach (ChangeCharacter c in FindObjectsOfType<ChangeCharacter>())
        {
            c.Start();
        }

        // Health is restored to a fixed 3 on every reset.
        GameManager.gameManager.playerHealth = 3;

        // In the UwU language the victory title text is passed through OwOify again, if a
        // VictorySign exists in the scene.
        if (MainScript.language == Language.UwU)
        {
            VictorySign vs = FindObjectOfType<VictorySign>();
            if (vs != null)
                vs.OwOify(vs.victoryTitle.GetComponent<TextMeshProUGUI>());
        }

        Observer.ResetCheckpoint();
    }


    /// <summary>
    /// Unlike ResetLevel, this finds pickups by the "Moustache" tag, so it also revives moustaches
    /// placed in the scene and not only those spawned by AddMoustache.
    /// </summary>
    public void ResetPickups()
    {
        moustaches.Clear();
        foreach(GameObject g in GameObject.FindGameObjectsWithTag("Moustache"))
        {
            g.GetComponent<MoustacheScript>().ResetMoustache();
        }
    }

    #region Everything Saving/FPlock Related
    public static void SetFramerateLock(int frl)
    {
        //v-sync off
        QualitySettings.vSyncCount = 0;
        if (MainScript.framerateLock == -1)
            Application.targetFrameRate = Screen.currentResolution.refreshRate;
        else
            Application.targetFrameRate = MainScript.framerateLock;
    }

    public static void SaveSaveData()
    {
        // Booleans are stored as 0 or 1.
        PlayerPrefs.SetInt("AltMusicDisable", System.Convert.ToInt32(disableAltMusic));
        PlayerPrefs.SetInt("AltMusicTriggeredOn", System.Convert.ToInt32(MusicRenderTrigger.mrt.testingOn));

        PlayerPrefs.SetInt("BlurToggle", System.Convert.ToInt32(AccessibilityScript.blurOn));
        PlayerPrefs.SetInt("ShiftHeld", System.Convert.ToInt32(AccessibilityScript.shiftHeld));
        PlayerPrefs.SetInt("ArachnophobiaToggle", System.Convert.ToInt32(arachnophobiaMode));
        // Volumes and brightness are stored as truncated hundredths. For example, 0.756 becomes
        // 75.
        PlayerPrefs.SetInt("MusicVol", (int)(MusicVolumeSlider.vol * 100));

        PlayerPrefs.SetInt("MasterVol", (int)(MasterVolumeSlider.vol * 100));
        PlayerPrefs.SetInt("EffectsVol", (int)(EffectsVolumeSlider.vol * 100));
        PlayerPrefs.SetInt("FPSToggle", System.Convert.ToInt32(framerateCounter));
        PlayerPrefs.SetInt("FrameLock", MainScript.framerateLock);
        PlayerPrefs.SetInt("Brightness", (int)(WindowGlow.glow * 100));
        PlayerPrefs.SetInt("ContrastToggle", System.Convert.ToInt32(WindowGlow.otherContrastSlider));
        PlayerPrefs.SetInt("MasterToggle", System.Convert.ToInt32(EffectsManager.master));
        PlayerPrefs.SetInt("ChromaToggle", System.Convert.ToInt32(EffectsManager.chroma));
        PlayerPrefs.SetInt("PixelationToggle", System.Convert.ToInt32(EffectsManager.pixelation));
        PlayerPrefs.SetInt("VRToggle", System.Convert.ToInt32(EffectsManager.VR));
        PlayerPrefs.SetInt("FXAAToggle", System.Convert.ToInt32(EffectsManager.FXAA));
        PlayerPrefs.SetInt("HigherQuality", System.Convert.ToInt32(EffectsManager.higherQuality));
        PlayerPrefs.SetInt("DefaultQuality", System.Convert.ToInt32(EffectsManager.resetQualityOnLoad));
        PlayerPrefs.SetInt("TonemappingToggle", System.Convert.ToInt32(EffectsManager.tonemapping));
        PlayerPrefs.SetInt("UsedBorderless", System.Convert.ToInt32(EffectsManager.borderless));
        PlayerPrefs.SetInt("PreferredScreenWidth", Screen.width);
        PlayerPrefs.SetInt("PreferredScreenHeight", Screen.height);

        PlayerPrefs.SetInt("ScreenWidth", main.windowWidth);
        PlayerPrefs.SetInt("ScreenHeight", main.windowHeight);

        // Progress is scaled by 1024 and truncated before storing. For example, 0.5 is stored as
        // 512.
        PlayerPrefs.SetFloat("Tutorial Progress", (int)(MainScript.saveData.gpTutorialProgress * 1024));
        PlayerPrefs.SetInt("Tutorial Complete", MainScript.saveData.moustachesTutorialCompleted ? 1 : 0);

        FrameLagCalculator.calc.SaveSettings();

        // Flushes all keys set above to disk in one write.
        PlayerPrefs.Save();
    }

    public static void BackupSaveData()
    {
        
    }

    public static void LoadSaveData()
    {
        // Only creates an empty SaveData when none exists yet; an existing one is kept unchanged.
        if (saveData == null)
        {
            saveData = new SaveData();
        }

        
    }

    public static void DeleteSaveData()
    {
        try
        {
            // Removes every PlayerPrefs key, including window size and graphics quality. A failure
            // is logged instead of being rethrown.
            PlayerPrefs.DeleteAll();
        }
        catch (Exception e)
        {
            Debug.LogError("PlayerPrefs tried to delete with error code:");
            Debug.LogError(e);
        }
    }
    #endregion

    public static void SetQuality(int level)
    {
        // Applies the level together with its expensive changes. It then records the level
        // actually in effect; this key reaches disk only on the next PlayerPrefs.Save.
        QualitySettings.SetQualityLevel(level, true);
        PlayerPrefs.SetInt("GraphicsQuality", QualitySettings.GetQualityLevel());
    }

    public static void ToggleFramerateCounter() => ToggleFramerateCounter(!framerateCounter);

    public static void ToggleFramerateCounter(bool visible)
    {
        FramerateScript.framerateScript.SetActive(visible);
        // Setting the flag also matters for MusicRenderTrigger, which clears affectStarting only
        // while the counter is hidden.
        framerateCounter = visible;
    }

    public void Awake()
    {
        main = this;
    }

    public void OnDestroy()
    {
        if (main == this)
            main = null;
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }
}
