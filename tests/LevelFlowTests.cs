/*
 * Exercises level loading, restarts, HUD transitions, the pause screen and level reset. The static
 * helpers build the pieces each test needs. Hud wires a HUD beside a tagged Panel and hides its
 * icon, mask and circle. Opt builds a pause option with a small translation table, Pause builds a
 * pause screen with a hidden menu, and Level assembles a whole playable level. Tests register
 * scene builders by name and index with Host.RegisterScene, then spot a reload by a changed
 * MainScript.main or LevelLoader.loader instance. Assertions mostly read static state such as
 * HUDScript.HUD, MainScript flags and the active scene name.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelFlowTests : EngineTest
{
    /// <summary>
    /// Adds a child named "T" carrying a TextMeshProUGUI and returns that text; Opt calls it once
    /// for the label and once for the selection text.
    /// </summary>
    static TextMeshProUGUI Text(GameObject g) => Child(g, "T", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();

    static HUDScript Hud()
    {
        Obj("Panel", typeof(StateEngine)).tag = "Panel";
        var g = new GameObject("HUD");
        var h = g.AddComponent<HUDScript>();
        h.loadingIcon = Child(g, "Icon", typeof(RectTransform));
        h.transitionMask = Child(g, "Mask", typeof(RectTransform));
        h.transitionRect = (RectTransform)h.transitionMask.transform;
        h.restartCircle = Child(g, "Circle").transform;
        h.versionText = Text(g);
        // The loading icon, transition mask and restart circle start inactive, so any assertion
        // that one is active shows the HUD turned it on.
        foreach (GameObject o in new[] { h.loadingIcon, h.transitionMask, h.restartCircle.gameObject }) o.SetActive(false);
        return h;
    }

    /// <summary>
    /// Builds the contents of a playable level: translation texts, loader, main script, HUD, player
    /// and a "Retry" option. L1 registers it as the Level1 builder and also calls it directly for
    /// the starting scene.
    /// </summary>
    static void Level()
    {
        Texts(); Add<LevelLoader>(); Add<MainScript>(); Hud(); Player();
        Opt("Retry");
    }

    /// <summary>
    /// The options are appended in the order given, and PauseScreenInputs relies on that order for
    /// its index checks; the menu starts hidden so opening it can be observed.
    /// </summary>
    static PauseScreen Pause(params PauseOption[] opts)
    {
        var ps = Obj("Pause", typeof(AudioSource)).AddComponent<PauseScreen>();
        ps.aSource = ps.GetComponent<AudioSource>();
        ps.pauseMenu = Child(ps.gameObject, "Menu");
        ps.pauseMenu.SetActive(false);
        ps.pauseOptions.AddRange(opts);
        return ps;
    }

    /// <summary>
    /// The label table holds two translations ("Go", "Iku") and two default strings ("Aller",
    /// "Gow"). The tests expect an empty label to read "Go" at first, "Iku" for language 1 and
    /// "Gow" for language 3.
    /// </summary>
    static PauseOption Opt(string label, params string[] sel)
    {
        var o = Obj("Opt", typeof(PauseOption)).GetComponent<PauseOption>();
        o.label = label;
        o.labelText = Text(o.gameObject);
        o.selectionText = Text(o.gameObject);
        o.selectionStrings.AddRange(sel);
        o.labels = ScriptableObject.CreateInstance<TranslationCollection>();
        o.labels.translations = new List<Translation> { new Translation { text = "Go" }, new Translation { text = "Iku" } };
        o.labels.translationsDefault = new List<string> { "Aller", "Gow" };
        return o;
    }

    /// <summary>
    /// Requests three loads in a row, then presses R with the pause, reset and toggle flags all
    /// set. It expects a fresh MainScript within seven steps but not within five, with every flag
    /// and the loading state cleared.
    /// </summary>
    [Fact]
    public void L1_RestartRebuildsLevel()
    {
        Host.RegisterScene("Level1", 1, Level);
        Level();
        Step();
        var hud = HUDScript.HUD;
        // The scene is expected to end up as Level1 despite the later requests for "Other" and
        // index 2, with the HUD still loading and its icon shown.
        LevelLoader.loader.LoadLevel(1);
        LevelLoader.loader.LoadLevel("Other");
        LevelLoader.loader.LoadLevel(2);
        Step(2);
        Assert.True(hud.isLoading && hud.loadingIcon.activeSelf);
        // Concatenating the scene name with levelName passes whenever one of them holds "Level1"
        // and the other is empty.
        Assert.Equal("Level1", SceneManager.GetActiveScene().name + LevelLoader.levelName);

        var main = MainScript.main;
        MainScript.paused = MainScript.reset = MainScript.pauseToggled = true;
        Host.KeyDown(KeyCode.R);
        // Five steps after the key press the old MainScript is still current; two more steps are
        // expected to finish the reload and produce a new instance.
        Step(5);
        Assert.Same(main, MainScript.main);
        Step(2);
        Assert.NotSame(main, MainScript.main);
        Assert.False(MainScript.paused || MainScript.reset || MainScript.pauseToggled || MainScript.loading);
        Assert.False(HUDScript.HUD.isLoading || HUDScript.HUD.loadingIcon.transform.localScale != Vector3.zero);
    }

    /// <summary>
    /// Loads a level by name while a HUD is kept across loads, then checks that a restart rebuilds
    /// the active scene, puts Time.timeScale back to 1 and leaves the HUD loading with its restart
    /// circle shown. After Level1 is loaded by index, a restart is expected to reload Level1 rather
    /// than Boss.
    /// </summary>
    [Fact]
    public void L1_NameWinsAndKeptHudAfterLoad()
    {
        Host.RegisterScene("Boss", 4, () => { Add<LevelLoader>(); Add<MusicManager>(); Player(); });
        var h = Hud();
        // DontDestroyOnLoad keeps this HUD across the Boss load, so h is still the HUD checked
        // afterwards.
        Object.DontDestroyOnLoad(h);
        Add<LevelLoader>(); Player();
        Step();
        LevelLoader.loader.LoadLevel("Boss");
        Step(2);
        Assert.False(h.isLoading);
        Assert.Equal(Vector3.zero, h.loadingIcon.transform.localScale);

        var loader = LevelLoader.loader;
        h.StartTransition();
        h.SetRestartCircle(1);
        h.StartQuitting();
        // timeScale is set to 0 before the restart, so the later assertion shows that the restart
        // restored it to 1.
        Time.timeScale = 0;
        Observer.SetRestart();
        Step(2);
        // The Boss builder adds a LevelLoader, so a different instance shows the scene was
        // rebuilt.
        Assert.NotSame(loader, LevelLoader.loader);
        Assert.Equal("Boss", SceneManager.GetActiveScene().name);
        Assert.True(h.isLoading && h.restartCircle.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);

        Host.RegisterScene("Level1", 1, () => { Add<LevelLoader>(); Player(); });
        LevelLoader.loader.LoadLevel(1);
        Step(2);
        Observer.SetRestart();
        Step(2);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Checks HUD start-up (version text, and touch buttons found under the TouchButtonController
    /// pad), then the transition, restart circle, exit circle and quit effects against exact
    /// values.
    /// </summary>
    [Fact]
    public void L2_HudTransitions()
    {
        Application.version = "2.3";
        var pad = Obj("Pad");
        pad.tag = "TouchButtonController";
        var b = new TouchButton[4];
        for (int i = 0; i < 4; i++) b[i] = Child(pad, "B", typeof(TouchButton)).GetComponent<TouchButton>();
        var h = Hud();
        var music = Add<MusicManager>();
        Player();
        Step();
        Assert.Equal("2.3", h.versionText.text);
        // The four TouchButton children are expected in creation order as left, right, jump and
        // pound.
        Assert.Equal(b, new[] { h.leftButton, h.rightButton, h.jumpButton, h.poundButton });

        h.StartTransition();
        Assert.True(h.transitionMask.activeSelf && h.restartCircle.gameObject.activeSelf && !h.CanRespawn());
        // The first transition call expects a speed of 30 * 1.075 = 32.25 and a timer of 0.35
        // minus a fifth of the frame's deltaTime.
        Assert.Equal(30 * 1.075f, h.transitionSpeed, 3);
        Assert.Equal(0.35f - Time.deltaTime / 5, h.transTimer, 5);
        // After 61 calls in all, the mask's y scale is expected to be (1 - transTimer)^8, so a
        // timer of 0.5 would give 0.5^8 = 0.00390625; x stays at 1250.
        for (int i = 0; i < 60; i++) h.StartTransition();
        Assert.Equal(new Vector3(1250, Mathf.Pow(1 - h.transTimer, 8), 1), h.transitionRect.localScale);

        // A restart circle at 0.5 is expected to allow respawning and to hide the circle.
        h.SetRestartCircle(0.5f);
        Assert.True(h.CanRespawn() && !h.restartCircle.gameObject.activeSelf);
        // SetExitCircle(0) gives the loading icon a scale of 0.8, and SetExitCircle(1) hides the
        // icon.
        h.SetExitCircle(0);
        Assert.Equal(Vector3.one * 0.8f, h.loadingIcon.transform.localScale);
        h.SetExitCircle(1);
        Assert.False(h.loadingIcon.activeSelf);
        // Quitting is expected to destroy the MusicManager and clear its static instance within
        // one step. music == null relies on Unity's overloaded equality, which reports destroyed
        // objects as null.
        h.StartQuitting();
        Step();
        Assert.True(music == null && MusicManager.instance == null && h.loadingIcon.activeSelf);
        Assert.Equal(Vector3.zero, h.loadingIcon.transform.localScale);
        Assert.NotEqual(Quaternion.identity, h.loadingIcon.transform.rotation);
    }

    /// <summary>
    /// No Step runs before StartTransition here. It expects speed 5000, timer 1 and no restart
    /// circle, and the second half toggles full screen and checks a French sub-menu phrase.
    /// </summary>
    [Fact]
    public void L2_TransitionWithoutStartAndFullScreenButton()
    {
        var h = Hud();
        h.transitionSpeed = 20;
        h.StartTransition();
        Assert.Equal(5000, h.transitionSpeed);
        Assert.Equal(1, h.transTimer);
        Assert.False(h.restartCircle.gameObject.activeSelf);

        var ts = Texts();
        var po = Opt("Full");
        po.subMenuInts = new int[9];
        var fs = Make<FullScreenOption>(f => { f.po = po; f.gameObject.AddComponent<VerticalOptionButton>(); });
        Assert.True(Screen.fullScreen);
        // Sub-menu slot 8 set to 1 together with language 2 is expected to make the
        // FullScreenOption's first phrase "Afficher".
        po.subMenuInts[8] = 1;
        ts.SetLanguage(2);
        h.FullScreenButton();
        Assert.False(Screen.fullScreen);
        Assert.Equal("Afficher", fs.GetComponent<VerticalOptionButton>().subMenuPhrases[0]);
    }

    /// <summary>
    /// The first press is ignored while MainScript.loading is set. The second pauses, opens the
    /// menu and disables the player's controls. A third press while paused is expected to load
    /// Level0, registered here at index 0 with an empty builder.
    /// </summary>
    [Fact]
    public void L3_PauseButtonPausesThenRestarts()
    {
        Host.RegisterScene("Level0", 0, () => { });
        var ps = Pause();
        var h = Hud();
        Add<LevelLoader>();
        var p = Player();
        Step();
        MainScript.loading = true;
        h.PauseButton();
        Assert.False(MainScript.paused);
        MainScript.loading = false;
        h.PauseButton();
        Step();
        Assert.True(MainScript.paused && ps.pauseMenu.activeSelf);
        Assert.False(p.controlsEnabled);
        h.PauseButton();
        Step();
        Assert.Equal("Level0", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Holding an axis for several steps moves the selection only once, vertical moves wrap through
    /// the three options, and the selected label gains a "&gt; " prefix. Horizontal input changes a
    /// selection only while paused.
    /// </summary>
    [Fact]
    public void L3_PauseScreenInputs()
    {
        Texts();
        var o = new[] { Opt("", "a", "b"), Opt(""), Opt("") };
        var ps = Pause(o);
        var p = Player();
        Step();
        // Vertical +1 held for two steps takes option 0 to option 2, which is one move of -1 with
        // wrap: (0 - 1 + 3) % 3 = 2. The second held step does not move it again.
        Host.Axis("Vertical", 1);
        Step(2);
        Assert.Equal(2, ps.currentPauseOption);
        Assert.Equal("> Go", o[2].labelText.text);
        // The axis is released first so that the opposite press counts as a new one; -1 then gives
        // (2 + 1) % 3 = 0 and drops the prefix from option 2.
        Host.Axis("Vertical", 0);
        Step();
        Host.Axis("Vertical", -1);
        Step();
        Assert.Equal(0, ps.currentPauseOption);
        Assert.Equal("Go", o[2].labelText.text);
        Assert.True(p.controlsEnabled);

        // Horizontal input while not paused leaves option 0's selection at 0.
        Host.Axis("Horizontal", 1);
        Step();
        Assert.Equal(0, o[0].currentSelection);
        Host.Axis("Horizontal", 0);
        Step();
        // Once paused, -1 moves option 0 from "a" to "b", wrapping (0 - 1 + 2) % 2 = 1, and the
        // player loses control.
        MainScript.paused = true;
        Host.Axis("Horizontal", -1);
        Step(2);
        Assert.Equal("b", o[0].selectionText.text);
        Assert.False(p.controlsEnabled);
    }

    /// <summary>
    /// An empty label uses the translation table and a non-empty one is shown as given. Cycling
    /// wraps both ways and does nothing without selections. Entering runs the option's methods once
    /// and clears the screen's input-down flags.
    /// </summary>
    [Fact]
    public void L3_PauseOptionLabelsSelectionsEnter()
    {
        var ts = Texts();
        var ps = Pause();
        var a = Opt("", "x", "y", "z");
        var b = Opt("Fixed");
        Step();
        Assert.Equal("Go", a.labelText.text);
        Assert.Equal("Fixed", b.labelText.text);
        Assert.Equal("x", a.selectionText.text);
        // -1 from "x" wraps to the last entry "z", and +1 from "z" wraps back to "x".
        a.CycleSelection(-1);
        Assert.Equal("z", a.selectionText.text);
        a.CycleSelection(1);
        Assert.Equal("x", a.selectionText.text);
        b.CycleSelection(1);
        Assert.Equal(0, b.currentSelection);

        // Language 1 reads the second translation; language 3 reads the second default string.
        ts.SetLanguage(1);
        Assert.Equal("Iku", a.labelText.text);
        ts.SetLanguage(3);
        Assert.Equal("Gow", a.labelText.text);

        int runs = 0;
        a.methods.AddListener(() => runs++);
        // Both flags are set beforehand, so the assertion shows that EnterSelection clears them.
        ps.vInputDown = ps.hInputDown = true;
        a.EnterSelection();
        Assert.Equal(1, runs);
        Assert.False(ps.vInputDown || ps.hInputDown);
    }

    /// <summary>
    /// A tarantula touching an invincible player is destroyed without a game over. Touching a
    /// vulnerable player shows the game-over canvas, sets the static gameOver flag, shows the
    /// restart circle and zeroes the alive timer. AddDeath counts each call.
    /// </summary>
    [Fact]
    public void L4_TarantulaKillsVulnerablePlayer()
    {
        var over = Add<GameOverScript>();
        over.gameOverCanvas = Obj("Canvas");
        over.gameOverCanvas.SetActive(false);
        var h = Hud();
        var gm = Add<GameManager>();
        var lm = Add<LevelManager>();
        var p = Player();
        var hit = p.GetComponent<Collider2D>();
        var safe = Add<FallingTarantula>();
        var t = Add<FallingTarantula>();
        // The ten steps are followed by an assertion that aliveTimer is above zero before the
        // second hit resets it.
        Step(10);
        p.GetComponent<ItemCollision>().invincibility = true;
        // SendMessage calls OnTriggerEnter2D directly with the player's collider, without going
        // through the physics step.
        safe.SendMessage("OnTriggerEnter2D", hit);
        Step();
        Assert.True(safe == null);
        Assert.False(over.gameOverCanvas.activeSelf || h.restartCircle.gameObject.activeSelf);
        Assert.True(gm.aliveTimer > 0);

        p.GetComponent<ItemCollision>().invincibility = false;
        t.SendMessage("OnTriggerEnter2D", hit);
        // No Step runs between the hit and these checks, so the game over is expected to happen
        // inside the trigger call.
        Assert.True(over.gameOverCanvas.activeSelf && GameOverScript.gameOver && h.restartCircle.gameObject.activeSelf);
        Assert.Equal(0, gm.aliveTimer);
        lm.AddDeath();
        lm.AddDeath();
        Assert.Equal(2, lm.deaths);
    }

    /// <summary>
    /// One object of each kind that ResetLevel restores is set into a changed state, and each is
    /// checked afterwards. The victory title is re-styled for language 3 and left alone for
    /// language 0.
    /// </summary>
    [Fact]
    public void L5_ResetLevel()
    {
        // Language 3 is stored before the texts are created. With it, ResetLevel is expected to
        // turn "Level Clear" into "Wevew Cweaw", with r and l replaced by w.
        PlayerPrefs.SetInt("Language", 3);
        var ts = Texts();
        var main = Add<MainScript>();
        var gm = Add<GameManager>();
        var mercy = Add<Mercy>();
        Add<ChangeCharacter>();
        PlayerPrefs.SetInt("CurrentCharacter", 2);
        var m = Add<MoustacheScript>();
        m.dead = true;
        main.moustaches.Add(m.gameObject);
        var sign = Add<VictorySign>();
        var title = Text(sign.gameObject);
        sign.victoryTitle = title.gameObject;
        title.text = "Level Clear";

        var doodle = Obj("Doodle", typeof(StateEngine)).AddComponent<DoodleLineScript>();
        doodle.armature = Obj("Arm", typeof(Draggable)).transform;
        doodle.GetComponent<StateEngine>().canRespawn = true;
        var fake = Obj("Fake", typeof(Rigidbody2D)).AddComponent<FakeButtonScript>();
        fake.rb = fake.GetComponent<Rigidbody2D>();
        fake.activated = true;
        // The button starts at (0, 1) so that its return to the origin is visible.
        fake.transform.position = Vector3.up;
        var platform = Obj("Platform", typeof(PlatformScript));
        platform.GetComponent<PlatformScript>().rend = platform.AddComponent<MeshRenderer>();
        Obj("Turret").tag = "Turret1";
        Obj("Empty").tag = "ColliderEmpty";
        var okayu = Make<OkayuPlatformScript>(o => { o.platform = platform; o.anim = o.gameObject.AddComponent<Animator>(); o.quadMat = new Material((Shader)null); });
        okayu.active = true;
        // The platform starts inactive, so finding it active afterwards shows that ResetLevel
        // re-enabled it while deactivating okayu.
        platform.SetActive(false);
        var hoso = Obj("Hoso", typeof(Animator)).AddComponent<HosoinuScript>();
        hoso.anim = hoso.GetComponent<Animator>();
        hoso.transform.position = Vector3.up;
        var devil = Obj("Devil", typeof(Rigidbody2D), typeof(Animator)).AddComponent<ListenerDevilScript>();
        devil.rb = devil.GetComponent<Rigidbody2D>();
        devil.anim = devil.GetComponent<Animator>();
        // Killing the devil first lets the later assertion show ResetLevel clearing dead and
        // re-enabling its Rigidbody2D simulation.
        devil.Kill();

        main.ResetLevel();
        Assert.False(m.dead);
        Assert.Empty(main.moustaches);
        Assert.Equal(1, mercy.starts);
        Assert.Equal(2, CharacterPack.currentChar);
        Assert.Equal(3, gm.playerHealth);
        Assert.Equal("Wevew Cweaw", title.text);
        Assert.False(doodle.GetComponent<StateEngine>().canRespawn);
        Assert.False(fake.activated || fake.transform.position != Vector3.zero);
        Assert.False(okayu.active || !platform.activeSelf);
        Assert.Equal(Vector3.zero, hoso.transform.position);
        Assert.False(devil.dead || !devil.rb.simulated);

        // With language 0, a second reset is expected to leave the title text unchanged.
        ts.SetLanguage(0);
        title.text = "Clear";
        main.ResetLevel();
        Assert.Equal("Clear", title.text);
    }
}
