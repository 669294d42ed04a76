/*
 * Checks music playback and the beat-driven effects that follow it. Looper builds a MusicLooper
 * with ten-second tracks and a one-second victory clip. Cm builds a CycleManager with four frames
 * and a 0.5 s beat, and Cycle wraps one in a MusicCycleScript at 120 bpm. Sounds gives a
 * FinalUpdateScript its sword and scythe sources. Most tests advance time in steps of D, so eight
 * steps are one second of song. They then read clip, playback, volume, frame and beat values, or
 * material floats set on renderers.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class MusicTests : EngineTest
{
    /// <summary>
    /// Eight steps of this length make one second, which is two beats at 120 bpm.
    /// </summary>
    const float D = 1 / 8f;

    static MusicLooper Looper(int tracks) => Make<MusicLooper>(l =>
    {
        l.aSource = l.GetComponent<AudioSource>();
        l.victoryMusic = Clip(1);
        for (int i = 0; i < tracks; i++) l.musicTracks.Add(new MusicTrack { clip = Clip(10) });
    }, typeof(AudioSource));

    static CycleManager Cm() => Make<CycleManager>(c => { c.numFrames = 4; c.currentSong.beatTimeMax = .5f; c.currentSong.lightUpInterval = 2; });
    static MusicCycleScript Cycle() => Make<MusicCycleScript>(m => { m.cm = Cm(); m.samplesPerBeat = 1; m.bpm = 120; });

    /// <summary>
    /// Returns the i-th AudioSource on the component's object and gives it a one-second clip, so
    /// Play has something to play.
    /// </summary>
    static AudioSource Src(Component c, int i)
    {
        AudioSource a = c.GetComponents<AudioSource>()[i];
        a.clip = Clip(1);
        return a;
    }
    static FinalUpdateScript Sounds() => Make<FinalUpdateScript>(x => { x.aSourceSword = Src(x, 0); x.aSourceScythe = Src(x, 1); }, typeof(AudioSource), typeof(AudioSource));

    static Material Mat(Component c) => c.GetComponent<Renderer>().material;
    static float Sat(Component c) => Mat(c).GetFloat("_MiveRelSaturation");
    /// <summary>
    /// startVisible picks the normal renderer (true) or the alternate one (false). M3 expects the
    /// two to swap while a render trigger is active.
    /// </summary>
    static MusicRender Render(bool normal) => Make<MusicRender>(r => { r.rend = r.GetComponent<Renderer>(); r.canTrigger = true; r.startVisible = normal; }, typeof(MeshRenderer));
    static Camera Cam() => Make<Camera>(c => c.tag = "MainCamera");

    /// <summary>
    /// Song 2 plays track 2 looping and advances the beat cycle. A MusicChangeTrigger resets the
    /// frame at once and switches to track 0 at half volume on the next step. SetVictory plays the
    /// victory clip without looping, and the Observer sword and shuriken events play both sound
    /// sources.
    /// </summary>
    [Fact]
    public void M1_MusicLooperTriggerAndSounds()
    {
        var mc = Cycle();
        var l = Looper(3);
        var f = Sounds();
        // The cycle script is expected to have picked up the looper's AudioSource.
        Assert.Same(l.aSource, mc.musicSource);
        GameManager.song = 2;
        f.PlayMusic();
        Step(8, D);
        Assert.Same(l.musicTracks[2].clip, l.aSource.clip);
        Assert.True(l.aSource.isPlaying && l.aSource.loop);
        Assert.True(mc.cm.frameNumber > 0);

        var t = Make<MusicChangeTrigger>(x => { x.musicTrack = 0; x.volume = .5f; }, typeof(BoxCollider2D));
        t.SendMessage("OnTriggerEnter2D", Obj("P", typeof(BoxCollider2D)).GetComponent<Collider2D>());
        Assert.Equal(0, mc.cm.frameNumber);
        Step(1, D);
        Assert.Same(l.musicTracks[0].clip, l.aSource.clip);
        Assert.True(l.aSource.isPlaying);
        Assert.Equal(.5f, l.aSource.volume);

        l.SetVictory();
        Step(1, D);
        Assert.Same(l.victoryMusic, l.aSource.clip);
        Assert.True(l.aSource.isPlaying && !l.aSource.loop);

        Observer.ItemCollision_PlaySword();
        Observer.ItemCollision_PlayShuriken();
        Assert.True(f.aSourceSword.isPlaying && f.aSourceScythe.isPlaying);
    }

    [Fact]
    public void M1_SetMusicRulesAndReplay()
    {
        var l = Looper(2);
        l.looping = true;
        // SetMusic(0) leaves looping set, while SetMusic(1) clears both looping flags.
        l.SetMusic(0);
        Assert.True(l.looping);
        l.SetMusic(1);
        Step(1, D);
        Assert.False(l.looping || l.aSource.loop);
        Assert.True(l.aSource.isPlaying);
        // 81 steps of 1/8 s are 10.125 s, one step past the 10 s clip. Time D shows the track
        // started over even though loop is off.
        Step(80, D);
        Assert.True(l.aSource.isPlaying);
        Assert.Equal(D, l.aSource.time);

        // An index past the track list stops playback, and -1 loads the victory clip without
        // starting it.
        l.SetMusic(5);
        Step(1, D);
        Assert.False(l.aSource.isPlaying);
        l.SetMusic(-1);
        Step(1, D);
        Assert.Same(l.victoryMusic, l.aSource.clip);
        Assert.False(l.aSource.isPlaying);

        // With no tracks, a clip set by hand is not started, and SetMusic(0) falls back to the
        // victory clip and plays it.
        var q = Looper(0);
        q.aSource.clip = Clip(1);
        Step(1, D);
        Assert.False(q.aSource.isPlaying);
        q.SetMusic(0);
        Step(1, D);
        Assert.Same(q.victoryMusic, q.aSource.clip);
        Assert.True(q.aSource.isPlaying);
    }

    /// <summary>
    /// The one-second victory clip is expected to stop within 21 steps (2.625 s). With fadeOut set,
    /// volume is expected at 0.5 after 50 steps and near 0 after 60 more, with fadeOut cleared.
    /// </summary>
    [Fact]
    public void M1_VictoryOnceAndFadeOut()
    {
        var l = Looper(3);
        l.SetMusic(0);
        Step(1, D);
        l.SetVictory();
        Step(1, D);
        Assert.Same(l.victoryMusic, l.aSource.clip);
        Assert.True(l.aSource.isPlaying);
        Step(20, D);
        Assert.False(l.aSource.isPlaying);

        l.SetMusic(0);
        l.fadeOut = true;
        Step(50);
        Assert.Equal(.5f, l.aSource.volume, 3);
        Step(60);
        Assert.False(l.fadeOut);
        Assert.InRange(l.aSource.volume, -.02f, 0);
    }

    /// <summary>
    /// Eight steps of D, one second at 120 bpm, are expected to reach beat 2 and frame 0.875 of 4.
    /// The strobe gives saturation 1 - 0.875 / 4 = 0.78125 and lerps the tint by 0.21875. The
    /// two-beat trigger sets the ShubaDance offset to 0.5, and the light is off, then on two steps
    /// later.
    /// </summary>
    [Fact]
    public void M2_BeatCycleFeedsAnimatorsStrobeAndLight()
    {
        var cm = Cycle().cm;
        Looper(1).SetMusic(0);
        Make<GameManager>(g => g.bpm = 1);
        var anim = Make<MusicAnimTest>(a => a.anim = a.GetComponent<Animator>(), typeof(Animator));
        var shuba = Make<ShubaDance>(null, typeof(Animator));
        var mt = new MusicTrigger { beats = 2, actions = new UnityEvent() };
        mt.actions.AddListener(shuba.SetBeat);
        var lcr = Make<LightColorRandomizer>(x => { x.cm = cm; x.activated = true; x.offBeat = 1; x.musicTriggers.Add(mt); }, typeof(Light));
        var st = Make<StrobeTint>(s => { s.tag = "TintChange"; s.endColor = Color.white; }, typeof(MeshRenderer));
        Make<MusicStrobe>(s => s.cm = cm);
        Step(8, D);
        Assert.Equal(.875f, cm.frameNumber);
        Assert.Equal(2, cm.currentBeat);
        Assert.Equal(1f, anim.anim.GetFloat("FrameSpeed"));
        Assert.False(lcr.l.enabled);
        Assert.True(mt.triggered);
        Assert.Equal(.5f, shuba.anim.GetFloat("Offset"), 3);
        Assert.Equal(1 - .875f / 4, Sat(st));
        Assert.Equal(Color.Lerp(default, Color.white, .875f / 4), Mat(st).GetColor("_MiveRelTint"));
        Step(2, D);
        Assert.True(lcr.l.enabled);
    }

    /// <summary>
    /// A source already at 4.25 s gives frame 0.25 after one step. Node 5, set on the innermost
    /// cycle, moves up one parent per step: b has it after the first step and a after the second.
    /// </summary>
    [Fact]
    public void M2_CycleWrapsAndPassesNodeUp()
    {
        var mc = Cycle();
        var src = Obj("S", typeof(AudioSource)).GetComponent<AudioSource>();
        src.clip = Clip(30);
        src.Play();
        src.time = 4.25f;
        mc.musicSource = src;
        var a = mc.cm;
        var b = Cm();
        var c = Cm();
        b.parentCycle = a;
        c.parentCycle = b;
        c.currentNode = 5;
        Step(1, D);
        Assert.Equal(.25f, a.frameNumber);
        Assert.Equal(5, b.currentNode);
        Assert.Equal(0, a.currentNode);
        Step(1, D);
        Assert.Equal(5, a.currentNode);
    }

    /// <summary>
    /// The static frameSpeed of 2 scales both platform motion and the animator's FrameSpeed. The
    /// platform is at (1, 0) after three steps and at (0.5, 0) after one more, and it does not move
    /// once frameSpeed is 0.
    /// </summary>
    [Fact]
    public void M2_FrameSpeedScalesPlatformAndAnimator()
    {
        CycleManager.frameSpeed = 2;
        var n1 = Obj("N1");
        n1.transform.position = new Vector3(1, 0);
        var p = Make<MovingPlatformScript>(m => { m.nodes = new[] { Obj("N0").transform, n1.transform }; m.speed = .25f; m.acceleration = 1; });
        var anim = Make<MusicAnimTest>(a => a.anim = a.GetComponent<Animator>(), typeof(Animator));
        Step(3);
        Assert.Equal(new Vector3(1, 0), p.transform.position);
        Assert.Equal(0, p.currentNode);
        Assert.Equal(2f, anim.anim.GetFloat("FrameSpeed"));
        Step();
        Assert.Equal(new Vector3(.5f, 0), p.transform.position);
        CycleManager.frameSpeed = 0;
        Step();
        Assert.Equal(new Vector3(.5f, 0), p.transform.position);
    }

    /// <summary>
    /// Fixed frame 2 gives enabled strobes a saturation of 0.5. The disabled MoustacheColor strobe
    /// keeps its 0.9 saturation but still has its tint lerped by 0.5. With frameSpeed 0, the
    /// TintChange strobe is expected at 1 - 2/3 while the MoustacheColor one stays at 0.5.
    /// </summary>
    [Fact]
    public void M2_StrobeTagsAndStoppedCycle()
    {
        var cm = Cm();
        cm.frameNumberFixed = 2;
        StrobeTint T(string tag, bool on) => Make<StrobeTint>(s => { s.tag = tag; s.enabled = on; s.endColor = Color.white; }, typeof(MeshRenderer));
        var tint = T("TintChange", true);
        var m = T("MoustacheColor", true);
        var off = T("MoustacheColor", false);
        Mat(off).SetFloat("_MiveRelSaturation", .9f);
        Make<MusicStrobe>(s => s.cm = cm);
        Step();
        Assert.Equal(.5f, Sat(tint));
        Assert.Equal(.5f, Sat(m));
        Assert.Equal(.9f, Sat(off));
        Assert.Equal(Color.Lerp(default, Color.white, .5f), Mat(off).GetColor("_MiveRelTint"));
        CycleManager.frameSpeed = 0;
        Step();
        Assert.Equal(1 - 2f / 3, Sat(tint), 5);
        Assert.Equal(.5f, Sat(m));
    }

    /// <summary>
    /// A four-beat trigger is expected to fire once: not by step 8, by step 16, and not again by
    /// step 32. The light is off at step 8 with the HSV (0.5, 1, 1) colour, on at step 12 and off
    /// at step 32. SetActivated(false) turns it on in its red start colour.
    /// </summary>
    [Fact]
    public void M2_LightFlashesOnIntervalBeatsAndTriggersOnce()
    {
        var cm = Cm();
        int fired = 0;
        var four = new MusicTrigger { beats = 4, actions = new UnityEvent() };
        four.actions.AddListener(() => fired++);
        var lcr = Make<LightColorRandomizer>(x => { x.cm = cm; x.activated = true; x.offBeat = 1; x.h = .5f; x.s = x.v = 1; x.startColor = Color.red; x.musicTriggers.Add(four); }, typeof(Light));
        Step(8, D);
        Assert.False(lcr.l.enabled);
        Assert.Equal(0, fired);
        Assert.Equal(Color.HSVToRGB(.5f, 1, 1), lcr.l.color);
        Step(4, D);
        Assert.True(lcr.l.enabled);
        Step(4, D);
        Assert.Equal(1, fired);
        Step(16, D);
        Assert.False(lcr.l.enabled);
        Assert.Equal(1, fired);
        lcr.SetActivated(false);
        Step();
        Assert.True(lcr.l.enabled);
        Assert.Equal(Color.red, lcr.l.color);
    }

    /// <summary>
    /// With testingOn and a trigger at one second, nothing changes during the first eight steps. On
    /// the ninth step, at 1.125 s, rendering starts, the renderers swap, the texture trigger fires
    /// and the background's _AlphaAll reaches D. With the camera moved to x 3, the background is
    /// expected at x 6 after 60 more steps.
    /// </summary>
    [Fact]
    public void M3_AltSceneryWhileTriggerActive()
    {
        var l = Looper(1);
        var mrt = Make<MusicRenderTrigger>(m => { m.testingOn = true; m.musicTriggers.Add(new MusicTrigger { timeStamp = 1 }); });
        var normal = Render(true);
        var alt = Render(false);
        var cam = Cam();
        var tmt = Make<TextureMusicTrigger>(t => t.timestamp = 1);
        var bg = Make<GroundPoundBGScript>(null, typeof(MeshRenderer));
        l.SetMusic(0);
        Step(8, D);
        Assert.False(mrt.rendering || tmt.triggered);
        Assert.True(normal.rend.enabled);
        Assert.False(alt.rend.enabled);
        Assert.Equal(0, bg.mat.GetFloat("_AlphaAll"));
        Step(1, D);
        Assert.True(mrt.rendering && tmt.triggered);
        Assert.False(normal.rend.enabled);
        Assert.True(alt.rend.enabled);
        Assert.Equal(D, bg.mat.GetFloat("_AlphaAll"));
        cam.transform.position = new Vector3(3, 0);
        Step(60, D);
        Assert.Equal(6, bg.transform.position.x, 2);
    }

    /// <summary>
    /// The trigger turns active only while its clip 1 plays, but rendering also waits for
    /// testingOn. affectStarting stays set while the framerate counter is on and clears once it is
    /// off. Renderers with canTrigger false stay visible.
    /// </summary>
    [Fact]
    public void M3_TriggerNeedsTrackTimeAndTesting()
    {
        var l = Looper(2);
        var mt = new MusicTrigger { clipNum = 1, timeStamp = 1 };
        var mrt = Make<MusicRenderTrigger>(m => m.musicTriggers.Add(mt));
        var normal = Render(true);
        var keep = Render(true);
        keep.canTrigger = false;
        l.SetMusic(0);
        Step(10, D);
        Assert.False(mt.active);
        l.SetMusic(1);
        Step(10, D);
        Assert.True(mt.active);
        Assert.False(mrt.rendering);
        Assert.True(normal.rend.enabled);
        mrt.affectStarting = MainScript.framerateCounter = true;
        Step();
        Assert.True(mrt.affectStarting);
        MainScript.framerateCounter = false;
        Step();
        Assert.False(mrt.affectStarting);
        mrt.testingOn = true;
        Step();
        Assert.True(mrt.rendering);
        Assert.False(normal.rend.enabled);
        Assert.True(keep.rend.enabled);
    }

    /// <summary>
    /// The flicker amount is expected above 0.4 for seven steps, then to drop to 0.1 on the eighth
    /// with the next flicker 0.25 to 1 s ahead. A texture trigger waiting for track 3 stays off
    /// while track 0 plays, leaving _AlphaAll at 0.
    /// </summary>
    [Fact]
    public void M3_BackgroundFlickersAndWaitsForItsTrack()
    {
        Cam();
        var tmt = Make<TextureMusicTrigger>(t => t.track = 3);
        Looper(1).SetMusic(0);
        var bg = Make<GroundPoundBGScript>(null, typeof(MeshRenderer));
        Step(7, D);
        Assert.True(bg.mat.GetFloat("_Amount") > .4f);
        Step(1, D);
        Assert.Equal(.1f, bg.mat.GetFloat("_Amount"));
        Assert.InRange(bg.nextFlicker, .25f, 1f);
        Assert.False(tmt.triggered);
        Assert.Equal(0, bg.mat.GetFloat("_AlphaAll"));
    }
}
