/*
 * Tests the collectible and level-flow scripts: moustache pickups, the object trail, checkpoints,
 * bubba tokens, level-select buttons and the moustache trigger timer. Static builder helpers
 * attach the components and prefabs that each script reads. The facts then advance frames with
 * Step and deliver contacts through Touch or SendMessage instead of physics. No state carries over
 * between facts, because EngineTest's constructor resets the host, the preferences file and every
 * static field before each one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectibleTests : EngineTest
{
    /// <summary>
    /// Gives an object the renderers, sound and MoustacheScript that a moustache carries, plus the
    /// "Moustache" tag that C1_CollectOnce later searches with FindGameObjectsWithTag.
    /// </summary>
    static GameObject Stache(GameObject g)
    {
        foreach (var t in new[] { typeof(SpriteRenderer), typeof(MeshRenderer), typeof(AudioSource), typeof(MoustacheScript) }) g.AddComponent(t);
        g.tag = "Moustache";
        return g;
    }

    /// <summary>
    /// Builds a moustache prefab and an effect prefab, then places two moustaches at (3,1,0) and
    /// (6,1,0). The prefab material's texture and its saturation of 1 are the values
    /// C1_CollectMoustache later reads back from the spawned effect and the collected moustache.
    /// </summary>
    static MainScript Level(Texture2D tex)
    {
        var main = Add<MainScript>();
        GameObject pre = Stache(Host.Prefab("Moustache")), vfx = Host.Prefab("Vfx");
        var mat = pre.GetComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
        mat.SetTexture("_MainTex", tex);
        mat.SetFloat("_MiveRelSaturation", 1);
        pre.GetComponent<AudioSource>().clip = Clip(1);
        vfx.AddComponent<ParticleSystemRenderer>().gameObject.SetActive(false);
        (pre.GetComponent<MoustacheScript>().vfxPrefab, main.moustachePrefab) = (vfx, pre);
        foreach (int x in new[] { 3, 6 }) main.AddMoustache(new Vector3(x, 1, 0));
        return main;
    }

    /// <summary>
    /// Reads the saturation that collection lowers from the starting 1 that Level sets.
    /// </summary>
    static float Sat(GameObject m) => m.GetComponent<MeshRenderer>().sharedMaterial.GetFloat("_MiveRelSaturation");

    [Fact]
    public void C1_CollectMoustache()
    {
        var tex = new Texture2D(4, 4);
        var main = Level(tex);
        Step();
        GameObject m = main.moustaches[0];
        Touch(m.transform, Player());
        var at = new Vector3(3, 1, 0);
        // moustachePositions records where each collected moustache stood; only the first has been
        // touched, at (3,1,0).
        Assert.Equal(new[] { at }, main.moustachePositions);
        var vfx = Object.FindObjectOfType<ParticleSystemRenderer>();
        Assert.Equal(at, vfx.transform.position);
        // Assert.Same checks that the effect's material holds the very Texture2D instance passed
        // to Level, not merely an equal one.
        Assert.Same(tex, vfx.material.GetTexture("_MainTex"));
        Assert.True(m.GetComponent<AudioSource>().isPlaying);
        Step(2);
        // Two frames after pickup, both renderers are off while the object itself remains, so its
        // scale and saturation can still be read.
        Assert.False(m.GetComponent<SpriteRenderer>().enabled || m.GetComponent<MeshRenderer>().enabled);
        Assert.True(m.transform.localScale.x > 1 && Sat(m) < 1);
    }

    [Fact]
    public void C1_CollectOnce_AddSkips_ResetPickups()
    {
        var main = Level(null);
        var p = Player();
        GameObject a = main.moustaches[0];
        // Touching a twice and then the second moustache yields two positions, not three, so a
        // repeat touch on a collected moustache adds nothing.
        foreach (var g in new[] { a, a, main.moustaches[1] }) Touch(g.transform, p);
        Assert.Equal(2, main.moustachePositions.Count);
        // After 40 frames the grow-and-fade settles: scale is exactly 4 on every axis and
        // saturation lies between -0.11 and 0.
        Step(40);
        Assert.Equal(Vector3.one * 4, a.transform.localScale);
        Assert.InRange(Sat(a), -0.11f, 0f);
        // (3,1,0) is already collected and is skipped, while (9,1,0) is added, so the list grows
        // from 2 to 3.
        main.AddMoustache(new Vector3(3, 1, 0));
        main.AddMoustache(new Vector3(9, 1, 0));
        Assert.Equal(3, main.moustaches.Count);
        // After the reset, the list is empty and every tagged moustache is live and visible again.
        main.ResetPickups();
        Step();
        Assert.Empty(main.moustaches);
        Assert.True(GameObject.FindGameObjectsWithTag("Moustache").All(g => !g.GetComponent<MoustacheScript>().dead && g.GetComponent<SpriteRenderer>().enabled));
        // The count goes from 2 to 3, so ResetPickups keeps the recorded positions and only
        // re-arms the pickups.
        Touch(a.transform, p);
        Assert.Equal(3, main.moustachePositions.Count);
    }

    /// <summary>
    /// Nine tagged children form the trail. The trail object moves 1 unit per 0.02 s frame for 23
    /// frames, and the player appears only at k = 4. At k = 3 the first child is still at the
    /// origin. The final positions 23, 21 … 7 are the nine newest samples, one every second frame
    /// because interval is 2, newest first.
    /// </summary>
    [Fact]
    public void C1_TrailWaitsForPlayer_NineNewest()
    {
        Add<MainScript>();
        var trail = Add<ObjectTrailScript>();
        GameObject root = Obj("Trail");
        for (int i = 0; i < 9; i++) Stache(Child(root, "T" + i));
        (trail.trailObjectsEmpty, trail.interval) = (root.transform, 2);
        for (int k = 1; k <= 23; k++)
        {
            if (k == 4) Player();
            trail.transform.position = new Vector3(k, 0, 0);
            Step(1, 0.02f);
            if (k == 3) Assert.Equal(Vector3.zero, root.transform.GetChild(0).position);
        }
        Assert.Equal(Vector3.zero, root.transform.position);
        Assert.Equal(new float[] { 23, 21, 19, 17, 15, 13, 11, 9, 7 }, trail.trailObjects.Select(t => t.position.x));
    }

    /// <summary>
    /// Builds a checkpoint whose current colour is red, so Lit reads true only for the checkpoint
    /// whose clock face shows red and whose animator lacks Dead.
    /// </summary>
    static CheckpointScript Cp()
    {
        var c = Obj("Cp", typeof(Animator), typeof(MeshRenderer)).AddComponent<CheckpointScript>();
        (c.anim, c.clockFaceRend, c.currentColor) = (c.GetComponent<Animator>(), c.GetComponent<MeshRenderer>(), Color.red);
        return c;
    }
    static ProgressScript PS => ProgressScript.activeScript;
    static bool Lit(CheckpointScript c) => c.clockFaceRend.material.color == Color.red && !c.anim.GetBool("Dead");

    /// <summary>
    /// Sets arrowWarnStart to 5, which C2_TouchCheckpoint expects in arrowWarnTime. Gives the
    /// player ten one-second sounds, because the destructible checkpoint plays index 9.
    /// </summary>
    static PlayerScript CpLevel()
    {
        Add<ProgressScript>().arrowWarnStart = 5;
        var p = Player();
        for (int i = 0; i < 10; i++) p.characterSounds.Add(Clip(1));
        return p;
    }

    [Fact]
    public void C2_TouchCheckpoint()
    {
        var p = CpLevel();
        CheckpointScript a = Cp(), b = Cp();
        Step();
        Touch(b, p);
        // lastCheckpoint follows creation order: a is 0 and b is 1. A touch also sets
        // arrowWarnTime from arrowWarnStart.
        Assert.Equal((1, 5f), (PS.lastCheckpoint, PS.arrowWarnTime));
        // Only the touched checkpoint is lit, and the other is given the Dead animator flag.
        Assert.True(Lit(b) && !Lit(a) && a.anim.GetBool("Dead"));
        Touch(a, p);
        Assert.Equal(0, PS.lastCheckpoint);
        Assert.True(Lit(a) && !Lit(b));
    }

    [Fact]
    public void C2_StartCheckpoint_AppliesGravityAndCamera()
    {
        var p = CpLevel();
        GameObject rig = Obj("Cam"), cam = Child(rig, "Camera", typeof(Camera));
        Child(Child(rig, "Target Pos"), "Target Look Pos");
        Child(rig, "Transition Quad");
        Child(cam, "Camera Look Pos");
        rig.AddComponent<CamScript>();
        CheckpointScript a = Cp(), s = Cp();
        s.isStartCheckpoint = true;
        s.gravOverride = Add<GravityOverride>();
        var o = s.camOverride = Add<CamOverride>();
        (o.camTarget, o.camLookTarget, o.orthographic) = (Obj("T").transform, Obj("L").transform, true);
        Step();
        // dead is set first, so the later player touch can be shown to clear it.
        PS.dead = true;
        // A plain box touching the checkpoint activates nothing, so only a player touch applies
        // the overrides.
        Touch(s, Obj("Box", typeof(BoxCollider2D)).transform);
        Assert.Null(GravityOverride.active);
        Touch(s, p);
        var c = CamScript.camScript;
        // A player touch makes s the start checkpoint, activates its gravity override, aims the
        // camera at the override's two targets and records index 1.
        Assert.Equal((s.transform, s.gravOverride, o.camTarget, o.camLookTarget, 1), (CheckpointScript.startCheckpoint, GravityOverride.active, c.targetPos, c.targetLook, PS.lastCheckpoint));
        Assert.True(cam.GetComponent<Camera>().orthographic && !PS.dead && Lit(s) && !Lit(a));
    }

    [Fact]
    public void C2_DestructibleCheckpoint_NeverCurrent()
    {
        var p = CpLevel();
        CheckpointScript a = Cp(), d = Cp();
        d.destructible = true;
        Step();
        Touch(a, p);
        Touch(d, p);
        // Touching the destructible checkpoint after a leaves a lit and lastCheckpoint at 0. It
        // plays the player's tenth sound and counts one vibration.
        Assert.True(p.aSource.isPlaying && Lit(a));
        Assert.Equal((p.characterSounds[9], 1, 0), (p.aSource.clip, Host.vibrations, PS.lastCheckpoint));
        // The destructible checkpoint survives 50 frames but is destroyed by frame 61, so the
        // Unity null check on d turns false.
        Step(50);
        Assert.True(d);
        Step(11);
        Assert.False(d);
    }

    /// <summary>
    /// bubbaTokens holds eight flags, false at each listed index; Locked(6, 7) gives six trues
    /// followed by two falses.
    /// </summary>
    static LevelManager Tokens(params int[] locked)
    {
        Add<GlobalScript>();
        var lm = Add<LevelManager>();
        lm.bubbaTokens = Locked(locked);
        return lm;
    }
    static bool[] Locked(params int[] locked) => Enumerable.Range(0, 8).Select(i => !locked.Contains(i)).ToArray();

    /// <summary>
    /// Steps one frame before returning. With 6 and 7 unset, C3_TokenSixOnTelepad then expects
    /// tokenNum 6, the first unset index.
    /// </summary>
    static TokenScript Token()
    {
        var t = Obj("Token", typeof(AudioSource)).AddComponent<TokenScript>();
        t.clip = Clip(0.5f);
        t.tokenTransform = Child(t.gameObject, "Model", typeof(BoxCollider2D), typeof(AudioSource)).transform;
        Step();
        return t;
    }
    /// <summary>
    /// The pad object's name and tag are both the given string, and it is touched against the token
    /// as a trigger.
    /// </summary>
    static void Pad(TokenScript t, string tag)
    {
        var pad = Obj(tag, typeof(BoxCollider2D)).transform;
        pad.tag = tag;
        Touch(t, pad);
    }

    [Fact]
    public void C3_TokenSixOnTelepad()
    {
        var lm = Tokens(6, 7);
        var t = Token();
        Assert.Equal(6, t.tokenNum);
        Pad(t, "Telepad");
        // Twenty frames after the telepad touch, the model's collider is off but the token still
        // exists and flag 6 is still unset; twenty more frames remove the token and set the flag.
        Step(20);
        Assert.False(t.tokenTransform.GetComponent<Collider2D>().enabled);
        Assert.True(t && !lm.bubbaTokens[6]);
        Step(20);
        Assert.True(!t && lm.bubbaTokens[6]);
    }

    /// <summary>
    /// TelepadFin takes a token only when every other flag is set. In the first case flags 3 and 7
    /// are unset, so a is refused. In the second case only 7 is unset, so b is taken and sets flag
    /// 7. The plain Telepad still takes c, which TelepadFin refused. With all eight flags set, d is
    /// refused.
    /// </summary>
    [Fact]
    public void C3_FinalPadNeedsAllOthers_TelepadKeepsOthers()
    {
        var lm = Tokens(3, 7);
        var a = Token();
        Pad(a, "TelepadFin");
        Assert.False(a.dead || lm.bubbaTokens[3]);
        lm.bubbaTokens = Locked(7);
        var b = Token();
        Pad(b, "TelepadFin");
        Assert.True(b.dead && lm.bubbaTokens[7]);
        Pad(a, "TelepadFin");
        Assert.False(a.dead);
        lm.bubbaTokens = Locked(5);
        var c = Token();
        Pad(c, "TelepadFin");
        Assert.False(c.dead || lm.bubbaTokens[5]);
        Pad(c, "Telepad");
        Step(40);
        Assert.True(c.dead && c && !lm.bubbaTokens[5]);
        lm.bubbaTokens = Locked();
        var d = Token();
        Pad(d, "TelepadFin");
        Assert.False(d.dead);
    }

    /// <summary>
    /// TextSystem is created first. The local C function adds a child named "c" holding a single
    /// component of the requested type, once for each of the button's four renderers and text
    /// fields.
    /// </summary>
    static LevelButtonScript Button()
    {
        Texts();
        var g = Obj("Button", typeof(Rigidbody2D), typeof(BoxCollider2D));
        var b = g.AddComponent<LevelButtonScript>();
        b.rb = g.GetComponent<Rigidbody2D>();
        T C<T>() where T : Component => Child(g, "c", typeof(T)).GetComponent<T>();
        (b.bubbaRend, b.stacheRend, b.skullRend, b.levelDataText) = (C<SpriteRenderer>(), C<SpriteRenderer>(), C<SpriteRenderer>(), C<TMPro.TextMeshProUGUI>());
        return b;
    }
    /// <summary>
    /// Velocity is zeroed before the contact, so a result of exactly (0,25) can only come from this
    /// pound. The pounder is placed at `at` with the given z rotation, and the contact normal is
    /// always up.
    /// </summary>
    static bool Pound(LevelButtonScript b, Vector3 at, float angle = 0, bool player = true)
    {
        b.rb.velocity = Vector2.zero;
        var p = player ? Player(at).gameObject : Obj("Box", typeof(Rigidbody2D), typeof(BoxCollider2D));
        (p.transform.position, p.transform.rotation) = (at, Quaternion.Euler(0, 0, angle));
        b.SendMessage("OnCollisionStay2D", new Collision2D(b.GetComponent<Collider2D>(), p.GetComponent<Collider2D>(), new ContactPoint2D(at, Vector2.up)));
        return b.rb.velocity == new Vector2(0, 25);
    }

    [Fact]
    public void C4_LevelSelect()
    {
        // Language 1 makes the loading text the Japanese entry from TextData.txt. The later switch
        // to language 0 checks that loaded data overrides the loading text.
        PlayerPrefs.SetInt("Language", 1);
        var b = Button();
        var e = Add<LevelEmptyScript>();
        Add<LevelEmptyManager>();
        GameObject fin = Obj("Finish Button"), shot = Child(Child(fin, "CompleteScreen"), "LevelScreenshot", typeof(SpriteRenderer));
        Add<Camera>();
        Add<LevelManager>();
        Step();
        Assert.Equal("データを読み込み中...", b.levelDataText.text);
        Assert.Contains(e, LevelEmptyManager.manager.empties);
        Assert.Equal((Screen.width, 0.12f), (shot.GetComponent<SpriteRenderer>().sprite.texture.width, shot.transform.localScale.x));
        Assert.True(Pound(b, new Vector3(0, 1.25f)));
        // After 250 frames at 0.02 s the button has risen above y 20. Its vertical velocity is the
        // 0.25 fall cap plus one frame of gravity.
        Step(250, 0.02f);
        Assert.True(b.transform.position.y > 20);
        Assert.Equal(-0.25f + Physics2D.gravity.y * 0.02f, b.rb.velocity.y, 4);
        (b.levelDataLoaded, b.completion) = (true, "75%");
        TextSystem.instance.SetLanguage(0);
        Step();
        Assert.Equal("75%", b.levelDataText.text);
    }

    [Fact]
    public void C4_PoundOnlyFromAbove_FallCaps()
    {
        var b = Button();
        // Gravity is off, so each velocity in the table is exactly what the script leaves, with no
        // gravity added.
        b.rb.gravityScale = 0;
        Step();
        // A player below fails, a box above fails, a player rotated 180° below succeeds and a
        // player rotated 180° above fails. Acceptance flips with the player's rotation, consistent
        // with "above" being measured along the player's up.
        Assert.False(Pound(b, new Vector3(0, -1.25f)));
        Assert.False(Pound(b, new Vector3(0, 1.25f), 0, false));
        Assert.True(Pound(b, new Vector3(0, -1.25f), 180));
        Assert.False(Pound(b, new Vector3(0, 1.25f), 180));
        Vector2 dn = new Vector2(2, -5);
        // Each row gives position y, start velocity, levelTimer and expected velocity. With the
        // timer negative, y = 1 gives (0,-0.25), y = 0.05 while rising gives (0,0.25), and y = -1
        // keeps x while capping the fall at -1. A positive timer leaves the velocity untouched.
        foreach (var (y, v, timer, want) in new[] {
            (1f, dn, -1f, new Vector2(0, -0.25f)), (0.05f, new Vector2(2, 5), -1f, new Vector2(0, 0.25f)),
            (-1f, dn, -1f, new Vector2(2, -1)), (1f, dn, 1f, dn) })
        {
            (b.transform.position, b.rb.velocity, b.levelTimer) = (new Vector3(0, y), v, timer);
            Step(1, 0.02f);
            Assert.Equal(want, b.rb.velocity);
        }
        // The last row set levelTimer to 1, and one 0.02 s frame counts it down to 0.98.
        Assert.Equal(0.98f, b.levelTimer, 4);
    }

    /// <summary>
    /// Creates two "Canvas"-tagged TimerScript objects with one-second clips and returns their
    /// sources. tickSound is set only when tick is true, which C5_NoTickSound turns off.
    /// </summary>
    static MoustacheTriggerScript Trigger(out AudioSource[] timers, bool tick = true)
    {
        var t = Obj("Trigger", typeof(Animator), typeof(AudioSource)).AddComponent<MoustacheTriggerScript>();
        (t.anim, t.aSource, t.maxTime) = (t.GetComponent<Animator>(), t.GetComponent<AudioSource>(), 10);
        t.aSource.clip = Clip(2);
        if (tick) t.tickSound = t.aSource.clip;
        timers = new[] { 0, 1 }.Select(_ =>
        {
            var c = Obj("Canvas", typeof(AudioSource)).AddComponent<TimerScript>();
            c.tag = "Canvas";
            (c.aSource = c.GetComponent<AudioSource>()).clip = Clip(1);
            return c.aSource;
        }).ToArray();
        Step();
        return t;
    }

    [Fact]
    public void C5_MoustacheTimer()
    {
        var m = Add<Mercy>();
        var t = Trigger(out var timers);
        t.Activate();
        Assert.True(t.anim.GetCurrentAnimatorStateInfo(0).IsName("HospitalGown"));
        // Activate raises the Mercy start count to 2 and sets currentTime to 1.
        Assert.Equal((2, 1f), (m.starts, t.currentTime));
        Assert.True(t.aSource.isPlaying);
        // After 6 frames the canvas timers are still silent; by frame 13 both play.
        Step(6);
        Assert.DoesNotContain(timers, a => a.isPlaying);
        Step(7);
        Assert.All(timers, a => Assert.True(a.isPlaying));
        // Frame 13 at 1/60 s is about 0.22 s after Activate, so a play time under 0.1 shows that
        // the tick sound restarted.
        Assert.True(t.aSource.isPlaying && t.aSource.time < 0.1f);
    }

    [Fact]
    public void C5_NoTickSound_StillTicksLater()
    {
        // Without tickSound, Activate plays nothing, yet by frame 13 both the trigger's source and
        // the timers are playing.
        var t = Trigger(out var timers, false);
        t.Activate();
        Assert.False(t.aSource.isPlaying);
        Step(13);
        Assert.True(t.aSource.isPlaying && timers.All(a => a.isPlaying));
    }
}
