/*
 * Tests saving and deleting settings, the options menu, pause-menu option rows, display keys,
 * language-dependent labels and quality-scaled detail. Results are checked through PlayerPrefs,
 * QualitySettings, Screen and translated text. Po and Options build the two menu components with
 * just the fields the tests read. Press selects a row, raises button presses and runs one Step.
 * PlayerPrefs.path is assigned to itself before some read-backs, and the keys are then expected to
 * hold their saved values.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class SettingsTests : EngineTest
{
    static TextMeshProUGUI Txt() => Add<TextMeshProUGUI>();
    static int P(string k) => PlayerPrefs.GetInt(k);

    /// <summary>
    /// Builds a pause option with four default labels and nine sub-menu slots. The tests use slot 7
    /// for the frame counter and slot 8 for full screen.
    /// </summary>
    static PauseOption Po()
    {
        var p = Add<PauseOption>();
        p.labelText = Txt(); p.defaultOptText = Txt();
        p.labels = ScriptableObject.CreateInstance<TranslationCollection>();
        p.labels.translations = new List<Translation>();
        p.labels.translationsDefault = new List<string> { "a", "b", "c", "d" };
        p.subMenuInts = new int[9]; p.optionContent = p.transform;
        return p;
    }

    /// <summary>
    /// Three framerates and three character sprites, so CurrentCharacter cycles through 0 to 2; the
    /// one web-hidden object is named "Quit".
    /// </summary>
    static OptionsScript Options()
    {
        var o = Add<OptionsScript>();
        o.framerates = new List<int> { 30, 60, 120 };
        o.framerateText = Txt(); o.qualityText = Txt(); o.deleteText = Txt();
        for (int i = 0; i < 3; i++) o.charSprites.Add(new Sprite());
        o.charSpriteRend = Add<SpriteRenderer>();
        o.hideInWeb.Add(Obj("Quit"));
        return o;
    }

    /// <summary>
    /// Tuple order is quality level, InvertY, vSyncCount, full screen, Resolution, as compared in
    /// S4_MenuSettingsThroughGlobalScript.
    /// </summary>
    static (int, int, int, bool, int) Menu()
        => (QualitySettings.GetQualityLevel(), P("InvertY"), QualitySettings.vSyncCount, Screen.fullScreen, P("Resolution"));

    /// <summary>
    /// With no buttons given it presses Submit; the single Step lets the row handle the input in
    /// that frame.
    /// </summary>
    static void Press(PauseOption po, int i, params string[] buttons)
    {
        po.index = i;
        foreach (string b in buttons.Length > 0 ? buttons : new[] { "Submit" }) Host.ButtonDown(b);
        Step();
    }

    [Fact]
    public void S1_SaveAndDeleteSettings()
    {
        // The static instances used below (MainScript.main, MusicRenderTrigger.mrt,
        // FrameLagCalculator.calc) are expected to come from this one object.
        Obj("Main", typeof(MainScript), typeof(MusicRenderTrigger), typeof(FrameLagCalculator));
        MainScript.LoadSaveData();
        MainScript.saveData.gpTutorialProgress = 0.5f;
        MainScript.saveData.moustachesTutorialCompleted = true;
        // Saved as MusicVol 75, so 0.756 is truncated rather than rounded to 76.
        MusicVolumeSlider.vol = 0.756f;
        MusicRenderTrigger.mrt.testingOn = true;
        MainScript.framerateLock = -1;
        MainScript.main.windowWidth = 800;
        FrameLagCalculator.calc.frameLag = 2;
        // MasterVol and Brightness are expected at 100 without being set, and progress 0.5 is
        // expected back as 512 under "Tutorial Progress".
        MainScript.SaveSaveData();

        PlayerPrefs.path = PlayerPrefs.path;
        Equal(new[] { 75, 100, 1, -1, 800, 100, 1 }, new[] { P("MusicVol"), P("MasterVol"),
            P("AltMusicTriggeredOn"), P("FrameLock"), P("ScreenWidth"), P("Brightness"), P("Tutorial Complete") });
        Equal((512f, 2f), (PlayerPrefs.GetFloat("Tutorial Progress"), PlayerPrefs.GetFloat("FrameLag")));
        MainScript.DeleteSaveData();
        False(PlayerPrefs.HasKey("MusicVol"));

        int loads = 0;
        Host.RegisterScene("Level0", 0, () => loads++);
        Obj("Loader", typeof(LevelLoader)).tag = "Loader";
        var o = Options();
        Step();
        o.SetFramerate(1);
        // The first DeleteSave only prompts; 95 steps later the prompt has expired back to "Delete
        // Save".
        o.DeleteSave();
        Step(95);
        Equal("Delete Save", o.deleteText.text);
        o.DeleteSave();
        Equal("Are you sure?", o.deleteText.text);
        // After the second call the prompt is still live 60 steps on, so the third call deletes
        // prefs, resets the frame rate to -1 and quality to 1, and loads Level0 once within 2
        // steps.
        Step(60);
        True(PlayerPrefs.HasKey("FramerateCap"));
        o.DeleteSave();
        False(PlayerPrefs.HasKey("FramerateCap"));
        Equal((-1, 1), (Application.targetFrameRate, QualitySettings.GetQualityLevel()));
        Step(2);
        Equal(1, loads);
    }

    [Fact]
    public void S2_OptionsMenu()
    {
        // Prefs are set before the options object so its first Step shows them: 60 as "60",
        // quality 2 as "Medium" and character 1's sprite.
        PlayerPrefs.SetInt("FramerateCap", 60);
        PlayerPrefs.SetInt("QualitySetting", 2);
        PlayerPrefs.SetInt("CurrentCharacter", 1);
        var o = Options();
        var fr = Add<FramerateScript>();
        fr.text = Txt();
        Step();
        Equal(("60", "Medium"), (o.framerateText.text, o.qualityText.text));
        Same(o.charSprites[1], o.charSpriteRend.sprite);
        True(o.hideInWeb[0].activeSelf);

        // From 60, -1 is expected to give 120, and stepping +1 from 120 wraps to 30.
        o.SetFramerate(-1);
        Equal((120, "120"), (Application.targetFrameRate, o.framerateText.text));
        o.SetFramerate(1);
        Equal(30, Application.targetFrameRate);

        // Quality steps from Medium to High, then wraps to Potato.
        o.SetQuality(1);
        Equal("High", o.qualityText.text);
        o.SetQuality(1);
        Equal("Potato", o.qualityText.text);
        o.SetQuality(-1);
        o.SetQuality();
        Equal(3, QualitySettings.GetQualityLevel());

        // From character 1, two changes over three sprites go 1 to 2 to 0.
        o.ChangeCharacter();
        o.ChangeCharacter();
        Equal(0, P("CurrentCharacter"));
        Same(o.charSprites[0], o.charSpriteRend.sprite);

        o.ToggleFullScreen();
        True(Screen.fullScreen && PlayerPrefsX.GetBool("FullScreen"));
        o.ToggleFramerateCounter();
        // Turning the counter off hides the FPS object and stores false, overriding the default of
        // true.
        False(fr.gameObject.activeSelf || PlayerPrefsX.GetBool("FramerateCounter", true));
        o.QuitGame();
        True(Host.quit);
        PlayerPrefs.path = PlayerPrefs.path;
        True(PlayerPrefsX.GetBool("FullScreen") && !PlayerPrefsX.GetBool("FramerateCounter", true));
    }

    [Fact]
    public void S3_DisplayKeysAndFrameCounter()
    {
        var fr = Add<FramerateScript>();
        fr.text = Txt();
        Add<MainScript>();
        Step(10);
        // After 10 default steps and 5 steps of a thirtieth of a second, the counter is expected
        // to read "FPS:45".
        Step(5, 1f / 30f);
        Equal("FPS:45", fr.text.text);

        // F1 toggles the counter flag and the counter object together.
        Host.KeyDown(KeyCode.F1);
        Step();
        True(MainScript.framerateCounter && fr.gameObject.activeSelf);
        Host.KeyDown(KeyCode.F1);
        Step();
        False(MainScript.framerateCounter || fr.gameObject.activeSelf);

        Screen.currentResolution = new Resolution { width = 2560, height = 1440, refreshRate = 144 };
        // F3 is expected to take full screen at the current 2560x1440 and to store 1280 as the
        // preferred width.
        Host.KeyDown(KeyCode.F3);
        Step();
        Equal((2560, 1440, true), (Screen.width, Screen.height, Screen.fullScreen));
        PlayerPrefs.path = PlayerPrefs.path;
        Equal(1280, P("PreferredScreenWidth"));

        MainScript.framerateLock = -1;
        // A lock of -1 is expected to use the 144 Hz refresh rate with vSync off.
        MainScript.SetFramerateLock(-1);
        Equal((144, 0), (Application.targetFrameRate, QualitySettings.vSyncCount));
        MainScript.framerateLock = 30;
        MainScript.SetFramerateLock(30);
        Equal(30, Application.targetFrameRate);
        // An out-of-range level is clamped to the last quality index.
        MainScript.SetQuality(9);
        Equal(QualitySettings.names.Length - 1, P("GraphicsQuality"));
    }

    [Fact]
    public void S3_OptionsFollowLanguageAndSlots()
    {
        var ts = Texts();
        Obj("Panel", typeof(StateEngine)).tag = "Panel";
        var hud = Obj("HUD", typeof(HUDScript), typeof(FramerateScript));
        var fps = hud.GetComponent<FramerateScript>().text = Txt();
        var po = Po();
        // Slot 7 set to 1 before activation is expected to hide the FPS text; slot 8 at 0 gives
        // exclusive full screen.
        po.subMenuInts[7] = 1;
        GameObject g = Obj("Opts", typeof(VerticalOptionButton));
        var vb = g.GetComponent<VerticalOptionButton>();
        // Components are added while the object is off so po is assigned before they activate.
        g.SetActive(false);
        var fc = g.AddComponent<FrameCounterOption>();
        g.AddComponent<FullScreenOption>().po = fc.po = po;
        g.SetActive(true);
        False(fps.enabled);
        Equal(FullScreenMode.ExclusiveFullScreen, Screen.fullScreenMode);
        Equal(new[] { "Show", "Hide" }, vb.subMenuPhrases);

        // Slot 7 back at 0 plus the framerate-counter notice re-enables the FPS text.
        po.subMenuInts[7] = 0;
        Observer.ChangeFramerateCounter();
        True(fps.enabled);

        ts.SetLanguage(2);
        Equal(new[] { "Afficher", "Cacher" }, vb.subMenuPhrases);
        po.subMenuInts[8] = 1;
        // Slot 8 at 1 makes the HUD full-screen button go windowed.
        hud.GetComponent<HUDScript>().FullScreenButton();
        Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        // Switching to Japanese updates the option's language, yet the phrases are expected to
        // stay in French.
        ts.SetLanguage(1);
        Equal((Language.Japanese, "Afficher"), (fc.currentLanguage, vb.subMenuPhrases[0]));
    }

    [Fact]
    public void S4_MenuSettingsThroughGlobalScript()
    {
        // Kept across loads so the TitleMenu load at the end does not drop translations.
        Object.DontDestroyOnLoad(Texts());
        Add<GlobalScript>();
        Add<LevelLoader>();
        var po = Po();
        Add<VsyncOption>().po = po;
        Host.RegisterScene("TitleMenu", 1, () => { });
        Step();

        // Rows 1, 3, 4, 7 and 9 turn settings on; rows 0, 2, 5, 6, 8, 8 and 10 turn them back. Row
        // 8 is pressed twice, and row 11 loads TitleMenu after one more Step.
        foreach (int i in new[] { 1, 3, 4, 7, 9 }) Press(po, i);
        Equal((1, 1, 0, true, 1), Menu());
        foreach (int i in new[] { 0, 2, 5, 6, 8, 8, 10 }) Press(po, i);
        Equal((0, 0, 1, false, 0), Menu());
        Press(po, 11);
        Step();
        Equal("TitleMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void S4_DefaultLanguageVolumeAndResolution()
    {
        var ts = Texts();
        // Indexed by language, so French (2) shows "Fr" in the vSync default label.
        Add<GlobalScript>().translatedText = new[] { "On", "Jp", "Fr", "Uw" };
        var po = Po();
        po.defaultOptString = "D";
        Add<VsyncOption>().po = po;
        Add<VolumeScript>().po = po;
        var gm = Add<GameManager>();
        Add<ResolutionOptions>();
        Step();

        // Default plus Submit marks the default with "> D" and sets quality 0; plain Submit shows
        // "D" and sets quality 1.
        Press(po, 1, "Default", "Submit");
        Equal(("> D", 0), (po.defaultOptText.text, QualitySettings.GetQualityLevel()));
        Press(po, 1);
        Equal(("D", 1), (po.defaultOptText.text, QualitySettings.GetQualityLevel()));
        ts.SetLanguage(2);
        Step();
        Equal("Default vSync: Fr", po.defaultOptText.text);

        // Holding left lowers master volume; while tips or level select are shown it is held, so
        // it is expected at 0.9 to three decimals, and holding right caps it at 1.
        Host.Axis("Horizontal", -1);
        Step(10);
        po.showingTips = true;
        Step(5);
        po.showingTips = false;
        po.showingLevelSelect = true;
        Step(5);
        Equal(0.9f, MasterVolumeSlider.vol, 3);
        po.showingLevelSelect = false;
        Host.Axis("Horizontal", 1);
        Step(20);
        Equal(1f, MasterVolumeSlider.vol);

        // Resolution prefs 0 to 3 map to these sizes, each forcing full screen; once the game has
        // started, setting pref 0 is ignored and the width stays 1920.
        int[] w = { 384, 768, 1152, 1920 }, h = { 256, 512, 768, 1080 };
        for (int r = 0; r < 4; r++)
        {
            Screen.fullScreen = false;
            PlayerPrefs.SetInt("Resolution", r);
            Step();
            Equal((w[r], h[r], true), (Screen.width, Screen.height, Screen.fullScreen));
        }
        gm.started = true;
        PlayerPrefs.SetInt("Resolution", 0);
        Step();
        Equal(1920, Screen.width);
    }

    [Fact]
    public void S5_QualityScaledDetail()
    {
        var terrain = Add<Terrain>();
        var tq = Add<TerrainQualityScript>();
        tq.detailDist = new[] { 10f, 20f, 30f };
        tq.detailDens = new[] { 0.25f, 0.5f, 1f };
        PlayerPrefs.SetInt("QualitySetting", 2);
        var pq = Add<ParticleSystem>();
        pq.gameObject.AddComponent<ParticleQualityScript>().partMultiplier = new[] { 0f, 0.5f, 0.75f, 1f };
        var sc = Add<ParticleScaler>();
        sc.scale = 2; sc.speed = 3;
        sc.parts.Add(Add<ParticleSystem>());
        sc.parts.Add(Add<ParticleSystem>());
        var lim = Add<ParticleSystem>().gameObject.AddComponent<ParticleDistanceLimiter>();
        lim.distance = 5;
        lim.transform.position = new Vector3(10, 0, 0);
        float Rate() => lim.part.emission.rateOverTime.constant;
        Step();
        // Before any call, the terrain is expected at distance 80 and density 1 under quality 2.
        Equal((80f, 1f), (terrain.detailObjectDistance, terrain.detailObjectDensity));
        // SetDetailDist(2) is expected to give 20, the array's second entry; SetDetailDens(3)
        // later gives 1, the third.
        tq.SetDetailDist(2); Step(); Equal((20f, .25f), (terrain.detailObjectDistance, terrain.detailObjectDensity));
        Equal(0.75f, pq.emission.rateOverTimeMultiplier);
        // Each scaled system is expected at 6 with scale 2 and speed 3, and the quality multiplier
        // at 0.75 for quality 2.
        All(sc.parts, p => Equal(6f, p.emission.rateOverTimeMultiplier));
        Equal(10f, Rate());

        tq.SetDetailDist(2);
        tq.SetDetailDens(3);
        var player = Player(Vector3.zero);
        Step();
        Equal((20f, 1f), (terrain.detailObjectDistance, terrain.detailObjectDensity));
        // The limiter sits at x 10 with distance 5: with no player the rate is 10, with the player
        // 10 away it is 0, and at 4 away it is 10 again.
        Equal(0f, Rate());
        player.transform.position = new Vector3(6, 0, 0);
        Step();
        Equal(10f, Rate());
    }

    [Fact]
    public void S6_PrefBackedToggles()
    {
        var ts = Texts();
        Po();
        Add<MusicRenderTrigger>();
        var alt = Obj("AltMusic").AddComponent<AltMusicOption>();
        var ar = Obj("Arachnophobia").AddComponent<ArachOptionScript>();
        GameObject ui = Child(alt.gameObject, "Ui", typeof(TextMeshProUGUI), typeof(Slider));
        Child(ar.gameObject, "Ui", typeof(TextMeshProUGUI), typeof(Slider));
        Slider s = ui.GetComponent<Slider>();
        Step();
        Equal("Alternate Music", ui.GetComponent<TextMeshProUGUI>().text);
        ts.SetLanguage(2);
        Step();
        Equal(("Musique alternative", "Mode arachnophobie"),
            (ui.GetComponent<TextMeshProUGUI>().text, ar.GetComponentInChildren<TextMeshProUGUI>().text));

        s.value = 1;
        alt.SetAltMusic();
        // Slider 1 enables alternate music and testing; slider 0 reverses both and stores 0.
        Equal((1, false, true), (P("AltMusic"), MainScript.disableAltMusic, MusicRenderTrigger.mrt.testingOn));
        s.value = 0;
        alt.SetAltMusic();
        Equal((0, true, false), (P("AltMusic"), MainScript.disableAltMusic, MusicRenderTrigger.mrt.testingOn));
        ar.GetComponentInChildren<Slider>().value = 1.7f;
        // The fractional value 1.7 is expected to be stored as 1.
        ar.SetArach();
        Equal(1, P("Arachnophobia"));

        // A missing key returns the supplied default; a stored false or true wins over any
        // default.
        False(PlayerPrefsX.GetBool("b"));
        True(PlayerPrefsX.GetBool("b", true));
        PlayerPrefsX.SetBool("b", false);
        False(PlayerPrefsX.GetBool("b", true));
        PlayerPrefsX.SetBool("b", true);
        True(PlayerPrefsX.GetBool("b") && PlayerPrefsX.GetBool("b", false));
        // An int 2 under the key is expected to read as false even with default true.
        PlayerPrefs.SetInt("b", 2);
        False(PlayerPrefsX.GetBool("b") || PlayerPrefsX.GetBool("b", true));
    }
}
