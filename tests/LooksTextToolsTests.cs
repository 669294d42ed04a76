/*
 * Checks visual, text and utility behaviour: camera rig following and overrides, parallax, the
 * pixel-camera shader parameters, sprite tiling and material setup, the noodle line, language
 * switching across many text components, character packs, and the numeric helpers in Tools. Spr
 * cuts sprites from a 256x256 texture at (16, 8). Rig builds the camera hierarchy by the child
 * names the rig is expected to find. Cam fills a PixelCam while its object is inactive. Tests
 * build objects, run Step to drive the components, then compare transforms, fields or material
 * properties with exact values.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LooksTextToolsTests : EngineTest
{
    /// <summary>
    /// Compares vectors with the == operator and puts both values in the failure message.
    /// </summary>
    static void Near(Vector3 e, Vector3 a) => Assert.True(e == a, $"{e} != {a}");
    /// <summary>
    /// Sprites are cut at (16, 8) with the given size, which is why V1 expects the player texture
    /// offset (16, 8) and scale (32, 48).
    /// </summary>
    static Sprite Spr(float w = 4, float h = 4) => Sprite.Create(new Texture2D(256, 256), new Rect(16, 8, w, h), Vector2.zero);
    static RenderTexture RT() => new RenderTexture(8, 8, 0);
    static TranslationCollection C(params string[] s)
    {
        var c = ScriptableObject.CreateInstance<TranslationCollection>();
        c.translations = s.Select(t => new Translation { text = t }).ToList();
        return c;
    }
    /// <summary>
    /// Target Look Pos sits one unit up under Target Pos, and ResetCam is expected to bring Camera
    /// Look Pos back to that same local position.
    /// </summary>
    static CamScript Rig()
    {
        var r = Obj("Rig");
        Child(Child(r, "Target Pos"), "Target Look Pos").transform.localPosition = Vector3.up;
        Child(r, "Transition Quad");
        Child(Child(r, "Camera", typeof(Camera)), "Camera Look Pos");
        return r.AddComponent<CamScript>();
    }
    static Material Mat() => new Material((Shader)null);
    /// <summary>
    /// The object stays inactive while its components are added, so effectMaterial and rows are
    /// already set when activation runs the PixelCam's setup. V1 expects that setup to register the
    /// camera and material in CameraSettings.
    /// </summary>
    static PixelCam Cam()
    {
        var g = Obj("Cam");
        g.SetActive(false);
        g.AddComponent<Camera>();
        var pc = g.AddComponent<PixelCam>();
        (pc.effectMaterial, pc.rows) = (Mat(), 64);
        g.SetActive(true);
        return pc;
    }

    /// <summary>
    /// Builds one scene with a start checkpoint carrying an override, a camera rig, a parallax
    /// layer, an orthographic tracker and a pixel camera. Each part is then checked against the
    /// player at (3, 2) and the override targets.
    /// </summary>
    [Fact]
    public void V1_Cameras()
    {
        var ps = Obj("PS", typeof(AudioSource)).AddComponent<PauseScreen>();
        (ps.aSource, ps.pauseMenu, ps.pauseBG) = (ps.GetComponent<AudioSource>(), Obj("M"), Obj("BG", typeof(SpriteRenderer)));
        ps.pauseBG.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, .5f);
        var p = Player(new Vector3(3, 2));
        p.rb.gravityScale = 0;
        p.gameObject.AddComponent<SpriteRenderer>().sprite = Spr(32, 48);
        Add<ProgressScript>();
        var ov = Add<CamOverride>();
        (ov.camTarget, ov.camLookTarget, ov.orthographic) = (Obj("T").transform, Obj("L").transform, true);
        ov.camTarget.position = new Vector3(1, -.25f);
        ov.camLookTarget.position = new Vector3(.5f, 0);
        var cp = Add<CheckpointScript>();
        (cp.isStartCheckpoint, cp.camOverride) = (true, ov);
        var cs = Rig();
        cs.moveMaxSpeed = cs.lookMaxSpeed = 9;
        var main = Obj("Main", typeof(Camera));
        main.tag = "MainCamera";
        var par = Add<ParallaxScript>();
        (par.parallaxFactor, par.transform.position) = (.5f, new Vector3(10, 0));
        var orth = Add<OrthCamTracker>();
        (orth.player, orth.dampMod) = (p.transform, 1);
        var pc = Cam();
        Assert.Same(pc.GetComponent<Camera>(), CameraSettings.settingsCam);
        Assert.Same(pc.effectMaterial, CameraSettings.settingsMat);

        Step();
        Transform look = cs.transform.Find("Camera/Camera Look Pos");
        // Touching the start checkpoint is expected to hand its CamOverride targets to the rig.
        Touch(cp, p);
        Step(10);
        Near(new Vector3(.5f, -.25f), cs.transform.position);
        Near(new Vector3(.5f, .5f), look.localPosition);
        // snap makes the rig jump to the override target within one step.
        cs.snap = true;
        Step();
        Near(ov.camTarget.position, cs.transform.position);
        cs.ResetCam();
        Assert.Same(cs.transform.Find("Target Pos"), cs.targetPos);
        Near(Vector3.up, look.localPosition);
        // Twelve steps have run so far. The tracker is expected at the player's (3, 2) times f = 1
        // - 0.1^(12/60), which is about 0.369.
        float f = 1 - Mathf.Pow(.1f, 12 / 60f);
        Near(new Vector3(3 * f, 2 * f), orth.transform.position);

        // With a parallax factor of 0.5, a camera move to (4, 2) shifts the layer from (10, 0) to
        // (10 + 4 * 0.5, 0 + 2 * 0.5) = (12, 1).
        main.transform.position = new Vector3(4, 2);
        Step();
        Near(new Vector3(12, 1), par.transform.position);
        // While paused, the layer is expected to ignore the camera's new position.
        Observer.SetPause();
        main.transform.position = new Vector3(8, 8);
        Step();
        Near(new Vector3(12, 1), par.transform.position);

        // Rendering is expected to set 64 rows and half of that as _RowsOff. It also uses the
        // sprite rect as the player texture offset and scale, and the player position (3, 2) as
        // the depth texture offset.
        pc.OnRenderImage(RT(), RT());
        Material m = pc.effectMaterial;
        Assert.Equal(64, m.GetFloat("_Rows"));
        Assert.Equal(32, m.GetFloat("_RowsOff"));
        Assert.Equal(new Vector2(16, 8), m.GetTextureOffset("_PlayerTex"));
        Assert.Equal(new Vector2(32, 48), m.GetTextureScale("_PlayerTex"));
        Assert.Equal(new Vector2(3, 2), m.GetTextureOffset("_PlayerDepthTex"));
    }

    /// <summary>
    /// The first PixelCam keeps its material in CameraSettings when a second one is made. Rendering
    /// sets _Rows to 64 with no rig present, and to 0 once a rig exists and a step has run.
    /// </summary>
    [Fact]
    public void PixelCam_BranchesAndFirstCam()
    {
        var pc = Cam();
        Cam();
        Assert.Same(pc.effectMaterial, CameraSettings.settingsMat);
        pc.OnRenderImage(RT(), RT());
        Assert.Equal(64, pc.effectMaterial.GetFloat("_Rows"));
        Rig();
        Step();
        pc.OnRenderImage(RT(), RT());
        Assert.Equal(0, pc.effectMaterial.GetFloat("_Rows"));
    }

    /// <summary>
    /// Builds one object each for sprite tiling, boundary scaling, per-renderer colour, mesh
    /// combining, distance tint, reflection lookup and texture registration, and runs one step.
    /// </summary>
    [Fact]
    public void V2_SpritesAndMaterials()
    {
        Sprite s = Spr(200, 100);
        var t = Obj("Tiler", typeof(SpriteRenderer), typeof(BoxCollider2D));
        t.GetComponent<SpriteRenderer>().sprite = s;
        var st = t.AddComponent<SpriteTiler>();
        (st.spriteColor, st.sortingOrder) = (Color.red, 5);
        var rsb = Obj("Rep", typeof(SpriteRenderer));
        rsb.GetComponent<SpriteRenderer>().sprite = s;
        rsb.AddComponent<RepeatSpriteBoundary>();
        Add<GameManager>().items.color = Color.red;
        var shared = Mat();
        var sc = Obj("SC", typeof(MeshRenderer)).GetComponent<Renderer>();
        sc.sharedMaterial = shared;
        sc.gameObject.AddComponent<SetColor>();
        var cm = Obj("CM", typeof(MeshRenderer), typeof(MeshRenderer), typeof(MeshFilter), typeof(MeshFilter), typeof(CombineMeshes));
        var rf = Add<RedFilterIntensityScript>();
        (rf.rend, rf.end, rf.player, rf.maxDist, rf.startColor) = (rf.gameObject.AddComponent<MeshRenderer>(), Obj("E").transform, Obj("P").transform, 16, Color.white);
        rf.player.position = new Vector3(3, -5);
        var ro = Obj("Node");
        Child(ro, "RefA");
        var refB = Child(ro, "RefB");
        Child(ro, "Other");
        var rt = new RenderTexture(256, 128, 0);
        var sd = Add<SimpleTextureDrawing>();
        Step();

        // The tiler is expected to create a child tile with its sprite, colour, sorting order and
        // layer, plus a SpriteDistanceLimiter pointing at that tile.
        var tile = t.transform.GetChild(0).GetComponent<SpriteRenderer>();
        Assert.Same(s, tile.sprite);
        Assert.Equal(Color.red, tile.color);
        Assert.Equal(5, tile.sortingOrder);
        Assert.Equal("Main Level Entities", tile.sortingLayerName);
        Assert.Same(tile, tile.GetComponent<SpriteDistanceLimiter>().sr);
        // A 200x100 pixel sprite is expected to give RepeatSpriteBoundary a local scale of (0.2,
        // 0.1).
        Near(new Vector3(.2f, .1f), rsb.transform.localScale);
        // SetColor is expected to give the renderer its own red material and leave the shared one
        // clear.
        Assert.Equal(Color.red, sc.sharedMaterial.GetColor("_Color"));
        Assert.Equal(Color.clear, shared.GetColor("_Color"));
        // CombineMeshes is expected to remove both MeshRenderers and both MeshFilters from its
        // object.
        Assert.Empty(cm.GetComponents<MeshRenderer>());
        Assert.Empty(cm.GetComponents<MeshFilter>());
        // With the player at (3, -5), maxDist 16 and a white start colour, the filter colour is
        // expected to be half grey with half alpha.
        Assert.Equal(new Color(.5f, .5f, .5f, .5f), rf.rend.material.color);
        // ReflectObjectScript is added after the Step and read straight away, and it is expected
        // to have picked the child named RefB.
        Assert.Same(refB, ro.AddComponent<ReflectObjectScript>().reflection);
        // The render texture made before the Step is expected in SimpleTextureDrawing's list,
        // renamed from its 256x128 size.
        Assert.Contains(rt, sd.aTextures);
        Assert.Equal("Texture_0256128", rt.name);
    }

    /// <summary>
    /// A LineRenderer ends at (4, 0), with a handle at (2, 1) and five joint children. After three
    /// steps the joints are expected in child order, the middle joint at the handle with z 2, and
    /// the end point at the line's end with the same z.
    /// </summary>
    [Fact]
    public void Noodle_BendsAndKeepsEnds()
    {
        var g = Obj("Noodle", typeof(LineRenderer));
        g.tag = "Noodle";
        var line = g.GetComponent<LineRenderer>();
        line.SetPosition(1, new Vector3(4, 0));
        var ends = new[] { "S", "E", "H" }.Select(n => Child(g, n).transform).ToArray();
        foreach (Transform e in ends) e.gameObject.tag = "Noodle";
        ends[2].localPosition = new Vector3(2, 1);
        var joints = Enumerable.Range(0, 5).Select(i => Child(g, "J" + i).transform).ToArray();
        var n = g.AddComponent<NoodleScript>();
        (n.startPoint, n.endPoint, n.handle, n.distanceLimiter) = (ends[0], ends[1], ends[2], 1);
        Step(3);
        Assert.Equal(joints, n.joints);
        Near(new Vector3(2, 1, 2), joints[2].localPosition);
        Near(new Vector3(1, Mathf.Sqrt(.5f), 2), line.GetPosition(1));
        Near(new Vector3(4, 0, 2), ends[1].localPosition);
    }

    /// <summary>
    /// Cycles through the four languages with the language option and checks each translated
    /// component. It also checks the stored language after prefs are reloaded, and the victory
    /// sign's OwOify text.
    /// </summary>
    [Fact]
    public void T1_Language()
    {
        // While Help is 1, the option text is expected to begin with "<sprite=9>".
        PlayerPrefs.SetInt("Help", 1);
        var po = Child(Texts().gameObject, "PO").AddComponent<PauseOption>();
        po.labelText = po.gameObject.AddComponent<TextMeshProUGUI>();
        // Four labels, one for each language index from 0 to 3.
        po.labels = C("Lang", "言語", "Langue", "Wang");
        po.optionContent = Obj("Content").transform;
        po.defaultOptText = Add<TextMeshProUGUI>();
        var q = Child(po.optionContent.gameObject, "Quality", typeof(OptionButton), typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        po.gameObject.AddComponent<LanguageOption>().po = po;
        Add<GlobalScript>().translatedText = new string[4];
        Add<VsyncOption>().po = po;
        var tl = Obj("TL", typeof(TextMeshProUGUI)).AddComponent<TextLanguageScript>();
        tl.translations = C("E", "J", "F", "U").translations;
        var ta = Add<TextArea>();
        ta.textBox = Add<TextMeshProUGUI>();
        // Each language gets a TextAssetTranslation whose second collection holds four strings,
        // and Japanese is expected to show "j1".
        ta.texts = "ejfu".Select(c => new TextAssetTranslation { translations = new List<TranslationCollection> { null, C(c + "0", c + "1", c + "2", c + "3") } }).ToList();
        var lb = Obj("LB", typeof(SpriteRenderer), typeof(Rigidbody2D)).AddComponent<LevelButtonScript>();
        lb.bubbaRend = lb.stacheRend = lb.skullRend = lb.GetComponent<SpriteRenderer>();
        (lb.rb, lb.levelDataText) = (lb.GetComponent<Rigidbody2D>(), Add<TextMeshProUGUI>());
        Step();
        var option = po.texts[0];
        Assert.Equal("<sprite=9>Language: English", option.text);
        Assert.Equal("Lang", po.labelText.text);

        // One invoke moves from English to Japanese; three more wrap back to English, so the
        // option cycles through four languages.
        po.methods.Invoke();
        Step(2);
        Assert.Equal("<sprite=9>Language: Japanese", option.text);
        Assert.Equal("言語", po.labelText.text);
        Assert.Equal("J", tl.GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("j1", ta.textBox.text);
        Assert.Equal("データを読み込み中...", lb.levelDataText.text);
        Assert.Equal("画質", q.text);

        for (int i = 0; i < 3; i++) po.methods.Invoke();
        Step(2);
        Assert.Equal("<sprite=9>Language: English", option.text);
        Assert.Equal("Quality", q.text);
        // Reassigning PlayerPrefs.path after storing 3 is expected to leave Language reading 0.
        PlayerPrefs.SetInt("Language", 3);
        PlayerPrefs.path = PlayerPrefs.path;
        Assert.Equal(0, PlayerPrefs.GetInt("Language"));

        var t = Add<TextMeshProUGUI>();
        t.text = "Really Lovely";
        // OwOify replaces r and l with w and keeps their case, so "Really Lovely" becomes "Weawwy
        // Wovewy".
        Add<VictorySign>().OwOify(t);
        Assert.Equal("Weawwy Wovewy", t.text);
    }

    [Fact]
    public void T2_Character()
    {
        // The first pack added, Callie, is expected to become active. Its author gives the option
        // text "Callie - by Ann", and its pitch mod of 0.2 matches the arrow's expected pitch
        // range of 1 ± 0.2.
        var a = Add<CharacterPack>("Callie");
        (a.author, a.soundPitchMod) = ("Ann", .2f);
        Add<CharacterPack>("Other");
        var icons = new List<Sprite> { Spr(), Spr(), Spr() };
        var os = Add<OptionsScript>();
        os.framerateText = os.qualityText = os.gameObject.AddComponent<TextMeshProUGUI>();
        os.charSpriteRend = os.gameObject.AddComponent<SpriteRenderer>();
        os.charSprites = icons;
        os.hideInWeb.Add(Obj("Web"));
        var co = Obj("CO", typeof(Image), typeof(TextMeshProUGUI)).AddComponent<CharacterOption>();
        (co.charSprite, co.charIcons) = (co.GetComponent<Image>(), icons);
        Step();
        Assert.Same(a, CharacterPack.activePack);
        Assert.True(os.hideInWeb[0].activeSelf);
        Assert.Equal("Callie - by Ann", co.GetComponent<TextMeshProUGUI>().text);
        Assert.Same(icons[0], co.charSprite.sprite);

        // OptionsScript.ChangeCharacter moves the sprite to icon 1. A ChangeCharacter component
        // then makes 1 the current character and updates the option icon.
        os.ChangeCharacter();
        Assert.Same(icons[1], os.charSpriteRend.sprite);
        Add<ChangeCharacter>();
        Step();
        Assert.Equal(1, CharacterPack.currentChar);
        Assert.Same(icons[1], co.charSprite.sprite);

        var arrow = Obj("Arrow", typeof(Rigidbody2D), typeof(AudioSource)).AddComponent<ArrowScript>();
        (arrow.rb, arrow.aSource, arrow.visibleTransform, arrow.shootTimer) = (arrow.GetComponent<Rigidbody2D>(), arrow.GetComponent<AudioSource>(), arrow.transform, 1);
        // After one 0.25 s step with shootTimer 1, the arrow sound is expected at a pitch between
        // 0.8 and 1.2 other than 1.
        Step(1, .25f);
        Assert.InRange(arrow.aSource.pitch, .8f, 1.2f);
        Assert.NotEqual(1f, arrow.aSource.pitch);
    }

    [Fact]
    public void U1_Tools()
    {
        // Damp(1, 10, 0.5, 1) = 5.5 fits a + (b - a)(1 - s^t): 1 + 9 * (1 - 0.5) = 5.5. For the
        // vector call, 1 - 0.25^0.5 = 0.5 halves (4, 8) to (2, 4).
        Assert.Equal(5.5f, Tools.Damp(1, 10, .5f, 1));
        Near(new Vector3(2, 4, 0), Tools.Damp(Vector3.zero, new Vector3(4, 8), .25f, .5f));
        // DampAngle goes across 0/360 the short way: 350 toward 10 is a 20-degree turn, and half
        // of it gives 360.
        Assert.Equal(360f, Tools.DampAngle(350, 10, .5f, 1), 3);
        Near(Vector2.up, Tools.RotateV2(Vector2.right, 90));
        Near(Vector3.right, Tools.ClosestPointOnLine(new Vector3(1, 1), Vector3.zero, new Vector3(2, 0)));
        // CompareX results for the three directions: 1 against 2 gives false for left and true for
        // right, and 5 against 2 gives true for down.
        Assert.False(Tools.CompareX(1, 2, Vector2.left));
        Assert.True(Tools.CompareX(1, 2, Vector2.right));
        Assert.True(Tools.CompareX(5, 2, Vector2.down));
        // Flattening (3, 4) onto a plane whose normal points right removes the x part and leaves
        // (0, 4).
        Near(new Vector2(0, 4), Tools.FlattenV2(new Vector2(3, 4), new Plane(Vector3.right, Vector3.zero)));
        var v = new Vector3(1, 2, 3);
        // FlattenV3 and V3toV2 move x and z into x and y, turning (1, 2, 3) into (1, 3). V2toV3
        // does the reverse, turning (1, 2) into (1, 0, 2).
        Near(new Vector3(1, 3), Tools.FlattenV3(v));
        Near(new Vector2(1, 3), Tools.V3toV2(v));
        Near(new Vector3(1, 0, 2), Tools.V2toV3(new Vector2(1, 2)));
        Assert.Equal(3f, Tools.ConvertForDamp(.25f));
        // SDamp is expected to turn right toward up by 90 * (1 - 0.1^0.1), about 18.5 degrees.
        float r = 90 * (1 - Mathf.Pow(.1f, .1f)) * Mathf.Deg2Rad;
        Near(new Vector3(Mathf.Cos(r), Mathf.Sin(r)), Tools.SDamp(Vector3.right, Vector3.up, .1f, .1f));
    }
}
