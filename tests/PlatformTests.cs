/*
 * Tests platform, motion, button and gravity components. Each test builds a small scene from fresh
 * GameObjects, sets public fields directly, advances with Step and then asserts on transforms,
 * rigidbodies, colliders, animator values and listener counts. The static helpers below cover
 * inactive construction, 2D vectors, tolerant comparison and counting objects by name.
 * Observer.ResetCheckpoint is expected to restore positions and clear active state in several
 * components.
 */
using System;
using UnityEngine;
using Xunit;
using static Xunit.Assert;
using Object = UnityEngine.Object;

public class PlatformTests : EngineTest
{
    /// <summary>
    /// Creates an object named "o" that starts switched off and attaches the components while it is
    /// off. Callers can then wire fields before SetActive(true); P2_Okayu and P3_DoodleLine rely on
    /// this order.
    /// </summary>
    static GameObject Off(params Type[] t)
    {
        var g = new GameObject("o"); g.SetActive(false);
        foreach (Type c in t) g.AddComponent(c);
        return g;
    }
    /// <summary>
    /// z defaults to 0, so 2D expectations compare directly against Vector3 positions.
    /// </summary>
    static Vector3 V(float x, float y, float z = 0) => new Vector3(x, y, z);
    /// <summary>
    /// Passes when a lies in the closed band [b - e, b + e]; with the default tolerance, Near(x, 2)
    /// accepts 1.99 through 2.01.
    /// </summary>
    static void Near(float a, float b, float e = 0.01f) => InRange(a, b - e, b + e);
    /// <summary>
    /// Counts Transforms whose name equals n exactly, so spawned copies are matched through their
    /// "(Clone)" suffix, as in "S30(Clone)".
    /// </summary>
    static int Named(string n) => Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == n).Length;

    /// <summary>
    /// Runs every moving component in one scene for 20 steps and checks all results together, then
    /// 30 more steps to see the rotating block return to its first node.
    /// </summary>
    [Fact]
    public void P1_MovingThings()
    {
        var rb = Obj("R", typeof(Rigidbody2D)).AddComponent<RotatingBlock>();
        // With nodes 0 and 90, after 20 steps the block is expected to target node 1 with rotation
        // between 80 and 89.9, short of 90; after 30 more, currentNode wraps back to 0.
        rb.rb = rb.GetComponent<Rigidbody2D>(); rb.rotNodes = new[] { 0f, 90f }; rb.speed = 10;
        var sw = Add<SwingScript>(); sw.speed = 60; sw.maxRot = 10;
        var b = Obj("b"); b.transform.position = V(10, 0);
        // Start is at the origin and end at (10, 0), so amount 0.3 is expected to place the object
        // at (3, 0).
        var lp = Add<LerpPositionScript>(); lp.start = Obj("a").transform; lp.end = b.transform; lp.amount = 0.3f;
        // X starts at 0 and is expected to rise into (0, 1] while the orbit runs.
        var orb = Obj("orb", typeof(Animator)); orb.GetComponent<Animator>().SetFloat("X", 0);
        var os = orb.AddComponent<OrbitScript>(); os.node = b.transform; os.speed = 90;
        // The AutoUnparent child is expected to lose its parent yet keep its world position (10,
        // 0).
        var kid = Child(b, "c", typeof(AutoUnparent));
        // The clock and the orbit both use speed 90 and are both expected near 30 degrees on y
        // after the same 20 steps.
        var clock = Add<BgClockScript>(); clock.speed = 90;
        // The sky speed is expected to vary away from exactly 10 but stay within 9 to 11.
        var sky = Add<RotateSkybox>(); sky.speed = 10;
        var cl = Add<InumoreCloudScript>(); cl.texWidth = 1.55f; cl.scrollSpeed = 6;
        var p = Player(V(100, 0));
        // The player sits at x 100, so this one is 10 units away and is expected to be destroyed,
        // while the one 20 units away survives.
        var near = Add<DestroyWhenNear>(); near.target = p.transform; near.transform.position = V(90, 0);
        var far = Add<DestroyWhenNear>(); far.target = p.transform; far.transform.position = V(80, 0);
        foreach (float x in new[] { 30f, 20f })
        {
            // The two spawners differ only in x, yet after 20 steps the one at 30 is expected to
            // have made two clones and the one at 20 one.
            var gs = Add<GenericSpawner>(); gs.transform.position = V(x, 0); gs.objectPrefabs.Add(Host.Prefab("S" + x)); gs.interval = 0.2f;
        }
        Step(20); Equal(1, rb.currentNode); InRange(rb.rb.rotation, 80, 89.9f);
        True(sw.currentSpeed < 0); Near(sw.transform.eulerAngles.z, 2); Equal(V(3, 0), lp.transform.position);
        Equal(V(10, 0), orb.transform.position); Near(orb.transform.eulerAngles.y, 30);
        InRange(orb.GetComponent<Animator>().GetFloat("X"), 0.0001f, 1); Null(kid.transform.parent);
        Equal(V(10, 0), kid.transform.position); Near(clock.transform.eulerAngles.y, 30);
        InRange(sky.speed, 9, 11); NotEqual(10, sky.speed); Near(cl.transform.localPosition.x, -0.45f);
        // Destroyed components compare equal to null here, which is how destruction is detected.
        True(near == null); True(far != null); Equal(2, Named("S30(Clone)"));
        Equal(1, Named("S20(Clone)")); Step(30); Equal(0, rb.currentNode);
    }

    [Fact]
    public void P1_PlatformSpawnerChainAndSpread()
    {
        // This spawner creates from a prefab over time: one platform after the first 0.1 step,
        // parented to the spawner at x between -9 and -7, and two after 94 more steps, near x 0
        // and 2.5.
        var s = Add<PlatformSpawner>(); s.dir = -1; s.timeInterval = 5; s.platformPrefab = Host.Prefab("Plat");
        // This spawner only arranges its three existing platforms around the target at (0, 5).
        // With maxDist 3 they are expected at x -3, 3 and -6, alternating sides.
        var s2 = Add<PlatformSpawner>(); s2.dir = 1; s2.maxDist = 3; s2.speed = 100; s2.targetObject = Obj("t").transform;
        s2.targetObject.position = V(0, 5); for (int i = 0; i < 3; i++) s2.platforms.Add(Obj("p")); Step(1, 0.1f);
        Single(s.platforms); Equal(s.transform, s.platforms[0].transform.parent);
        InRange(s.platforms[0].transform.position.x, -9f, -7f);
        Equal(V(-3, 5), s2.platforms[0].transform.position); Equal(V(3, 5), s2.platforms[1].transform.position);
        Equal(V(-6, 5), s2.platforms[2].transform.position); Step(94, 0.1f); Equal(2, s.platforms.Count);
        Near(s.platforms[0].transform.position.x, 0, 0.05f); Near(s.platforms[1].transform.position.x, 2.5f, 0.05f);
    }

    [Fact]
    public void P1_SpawnedPlatformAndClouds()
    {
        var sp = Obj("S", typeof(BoxCollider2D)).AddComponent<SpawnedPlatform>(); sp.coll = sp.GetComponent<BoxCollider2D>();
        // The collider stays on with the platform 0.05 above its target and is expected off at
        // 0.15, so the cutoff lies between the two.
        sp.target = Obj("t").transform; sp.transform.position = V(0.2f, 0.05f); Step(); True(sp.coll.enabled);
        // Setting dead is expected to destroy the platform on the following step.
        sp.transform.position = V(0.2f, 0.15f); Step(); False(sp.coll.enabled); sp.dead = true; Step();
        True(sp == null);
        var ms = Add<MoguCloudSpawner>(); ms.moguCloudPrefab = Host.Prefab("M");
        // The script is added to the prefab object itself, so every spawned clone carries it; with
        // interval 0.105, none exists after 6 steps and one does after the 7th.
        ms.moguCloudPrefab.AddComponent<MoguCloudScript>(); ms.interval = 0.105f; ms.speed = 20; ms.end = Obj("e").transform;
        Step(6); Null(Object.FindObjectOfType<MoguCloudScript>()); Step();
        var c = Object.FindObjectOfType<MoguCloudScript>(); Equal(ms.transform, c.target);
        Equal(20, c.speed); Vector3 at = c.transform.position;
        // The cloud is expected to appear at least 10 units out on x or y. The huge interval stops
        // further spawns, and moving the end halfway lets the test see the cloud approach and
        // finally vanish after 90 steps.
        True(Mathf.Max(Mathf.Abs(at.x), Mathf.Abs(at.y)) >= 10); ms.interval = 100; ms.end.position = at * 0.5f; Step();
        True(c != null); True(c.transform.position.magnitude < at.magnitude); Step(90); True(c == null);
    }

    [Fact]
    public void P2_BouncyFakeButton()
    {
        // Player physics is switched off so its position and 60-degree tilt stay fixed as the
        // target.
        var p = Player(V(0, 2)); p.rb.simulated = false; p.transform.rotation = Quaternion.Euler(0, 0, 60);
        var g = Obj("B", typeof(Rigidbody2D)); var bs = g.AddComponent<BouncyScript>(); bs.rb = g.GetComponent<Rigidbody2D>();
        bs.target = p.gameObject; bs.spring = bs.gravity = true;
        bs.springiness = 0.5f; bs.angleSpringiness = 1; bs.angleMax = 30; bs.bounceFactor = 3;
        var part = Child(g, "k", typeof(DestroyPlatforms)); var t = Obj("t"); t.transform.position = V(1, 1);
        var f = Obj("F", typeof(Rigidbody2D)).AddComponent<BouncyScript>(); f.transform.position = V(5, 0);
        // Only the sprung body zeroes gravity; the unsprung one with gravity on is expected to use
        // -1.
        f.rb = f.GetComponent<Rigidbody2D>(); f.target = t; f.gravity = true; Step(); Equal(0, bs.rb.gravityScale);
        // The sprung body is expected halfway to the target at y 2 with springiness 0.5, and its
        // tilt capped at angleMax 30 rather than the player's 60.
        Equal(-1, f.rb.gravityScale); Near(g.transform.position.y, 1); Near(g.transform.eulerAngles.z, 30);
        // The target moves by (1, 2), so the unsprung body is expected to keep its offset and move
        // from (5, 0) to (6, 2).
        t.transform.position = V(2, 3); Step(); Equal(V(6, 2), f.transform.position);
        // With a short fall time, Bounce is expected to give velocity (0, 6), clear junetteJumps
        // and doubleJumping, and set springiness to 0.1; with fallTime 0.5 a second bounce leaves
        // doubleJumping true.
        p.junetteJumps = 2; p.fallTime = 0.05f; p.doubleJumping = true; bs.Bounce();
        Equal(new Vector2(0, 6), bs.rb.velocity); Equal(0, p.junetteJumps);
        False(p.doubleJumping); Equal(0.1f, bs.springiness); p.fallTime = 0.5f; bs.Bounce();
        True(p.doubleJumping); bs.KillPlatform(); Step(); True(part == null);
        var w = Obj("W", typeof(Rigidbody2D)).AddComponent<BouncyScript>(); w.rb = w.GetComponent<Rigidbody2D>(); w.target = Obj("wt");
        (w.spring, w.angleMax, w.angleSpringiness) = (true, -1, .25f); w.transform.rotation = Quaternion.Euler(0, 0, 10);
        w.target.transform.rotation = Quaternion.Euler(0, 0, 350); Step(); Near(w.transform.eulerAngles.z, 5);
        var hs = Add<FollowTransformScript>(); hs.damp = true;
        var fg = Obj("F", typeof(Rigidbody2D), typeof(PolygonCollider2D), typeof(BoxCollider2D));
        fg.transform.position = V(3, 4, 2); var rb = fg.GetComponent<Rigidbody2D>(); rb.gravityScale = 0;
        var fb = fg.AddComponent<FakeButtonScript>();
        fb.rb = rb; fb.hideSphere = hs.gameObject; fb.springiness = 100; fb.springinessAcc = 50;
        Collider2D poly = fg.GetComponent<PolygonCollider2D>(), box = fg.GetComponent<BoxCollider2D>(); Step();
        // Box is on and polygon off while idle. Pounding with velocity (1, -5) is expected to give
        // (1, 3), switch the colliders and move the hide sphere onto the button with damping off.
        True(box.enabled && !poly.enabled); rb.velocity = new Vector2(1, -5); Poundable pd = fb; pd.Pound();
        Equal(new Vector2(1, 3), rb.velocity); Step(); True(poly.enabled && !box.enabled); False(hs.damp);
        // A second pound while activated is expected to leave the zero velocity unchanged.
        Equal(fg.transform.position, hs.transform.position); rb.velocity = Vector2.zero; pd.Pound();
        // After 62 steps the button is expected to deactivate and swap back to the box collider.
        Equal(Vector2.zero, rb.velocity); Step(62); False(fb.activated);
        True(box.enabled && !poly.enabled); rb.velocity = Vector2.one; fg.transform.position = V(9, 9, 2);
        // The checkpoint reset is expected to restore the starting position (3, 4, 2) and clear
        // velocity.
        Observer.ResetCheckpoint(); Equal(V(3, 4, 2), fg.transform.position); Equal(Vector2.zero, rb.velocity);
    }

    [Fact]
    public void P2_Okayu()
    {
        var m = Obj("M", typeof(AudioSource)).AddComponent<MusicLooper>(); m.aSource = m.GetComponent<AudioSource>();
        // A 10-length clip is playing so the test can see the Okayu sequence take it away.
        m.aSource.clip = Clip(10); m.aSource.Play(); var plat = Obj("P", typeof(BoxCollider2D), typeof(MeshRenderer));
        var ps = plat.AddComponent<PlatformScript>(); ps.rend = plat.GetComponent<MeshRenderer>();
        ps.rend.material.SetInt("_IsLocked", 1); var o = Off(typeof(Animator), typeof(OkayuPlatformScript));
        var ok = o.GetComponent<OkayuPlatformScript>(); ok.platform = plat; ok.platformQuad = Obj("Q", typeof(MeshRenderer));
        // The tagged objects must exist before the first Step so the Okayu script can find them;
        // the one tagged Turret1 is later expected as ok.okayu.
        o.SetActive(true); var ce = Obj("CE"); ce.tag = "ColliderEmpty"; var tu = Obj("T"); tu.tag = "Turret1"; Step();
        // Simulates a landing by sending a collision with an upward normal at (0, 0.5) between the
        // platform and the lander's box collider.
        void Land(GameObject by) => plat.SendMessage("OnCollisionEnter2D", new Collision2D(plat.GetComponent<BoxCollider2D>(),
            by.GetComponent<BoxCollider2D>(), new ContactPoint2D(V(0, 0.5f), Vector2.up)));
        bool St(string n) => ok.anim.GetCurrentAnimatorStateInfo(0).IsName(n);
        // A non-player body landing is expected to leave the sequence idle.
        Land(Obj("N", typeof(Rigidbody2D), typeof(BoxCollider2D))); False(ok.active); var pl = Player().gameObject;
        // A player landing is expected to activate it, clear the music clip and hide the platform.
        Land(pl); True(ok.active); Null(m.aSource.clip); False(plat.activeSelf);
        // After 50 steps the volume is expected near 0.4 and BeginOut not yet reached. BeginOut
        // follows within 10 more steps, and the sequence ends within 40 after that.
        ok.quadMat.SetFloat("_CutOff", 0.4f); Step(50, 0.05f); Near(m.aSource.volume, 0.4f);
        False(St("BeginOut")); Step(10, 0.05f); True(ok.active);
        True(St("BeginOut")); Step(40, 0.05f); False(ok.active);
        True(plat.activeSelf); Equal(0, ps.rend.material.GetInt("_IsLocked"));
        // On finish the ColliderEmpty object is expected at 10000 on each axis, the platform
        // unlocked, the cutoff back to 1 and the animator at Idle.
        Equal(Vector3.one * 10000, ce.transform.position); Equal(tu, ok.okayu);
        Equal(1, ok.quadMat.GetFloat("_CutOff")); True(St("Idle"));
        // With an Okayu-tagged object present, the run is expected to end after about 62 steps
        // instead of lasting past 60.
        Obj("O").tag = "Okayu"; Land(pl); Step(50, 0.05f); True(ok.active); Step(12, 0.05f); False(ok.active);
        // A checkpoint reset straight after landing is expected to cancel the sequence and show
        // the platform again.
        Land(pl); Observer.ResetCheckpoint(); False(ok.active); True(plat.activeSelf);
        // Resetting mid-run and landing again restarts from the beginning, so 50 steps later the
        // sequence is active but not yet in BeginOut.
        Land(pl); Step(20, 0.05f); Observer.ResetCheckpoint(); Land(pl); Step(50, 0.05f); True(ok.active); False(St("BeginOut"));
    }

    [Fact]
    public void P3_DoodleLine()
    {
        var arm = Add<Draggable>(); arm.canDamp = true;
        // Built switched off so the bones and colliders are assigned before activation.
        var g = Off(typeof(MeshRenderer), typeof(PolygonCollider2D), typeof(BoxCollider2D), typeof(StateEngine), typeof(DoodleLineScript));
        var d = g.GetComponent<DoodleLineScript>(); d.armature = d.startBone = arm.transform;
        d.coll = g.GetComponent<PolygonCollider2D>(); d.boxColl = g.GetComponent<BoxCollider2D>();
        var r = g.GetComponent<MeshRenderer>(); r.enabled = false; r.sharedMaterial = new Material((Shader)null);
        // _Amount is set to 0.3 while the renderer is off; after activation the renderer is on,
        // the polygon collider is used and _Amount is expected at 1.
        r.sharedMaterial.SetFloat("_Amount", 0.3f); g.SetActive(true); Step(); True(r.enabled);
        True(d.coll.enabled && !d.boxColl.enabled); Equal(1, r.material.GetFloat("_Amount"));
        // Ungrounding the armature is expected to swap to the box collider.
        arm.ungrounded = true; Step(); True(d.boxColl.enabled && !d.coll.enabled); d.ActivatePlatform();
        // Activating the platform marks it drawn, stops armature damping and sets a 0.5 respawn
        // wait.
        True(d.IsDrawn()); False(arm.canDamp); Equal(0.5f, g.GetComponent<StateEngine>().waitTilRespawn);
        // The reset is expected to clear the drawn state, and losing startBone hides the renderer
        // on the next step.
        Observer.ResetCheckpoint(); False(d.IsDrawn()); d.startBone = null; Step(); False(r.enabled);
    }

    [Fact]
    public void P4_ButtonsAndTriggers()
    {
        // Each listener adds a different power of ten, so a total of 1111 proves each group fired
        // exactly once.
        int n = 0; var gb = Add<GenericButtonScript>(); gb.methods.AddListener(() => n++); ((Poundable)gb).Pound();
        var gp = Add<GenericPoundTrigger>(); gp.methods.AddListener(() => n += 10); gp.Pound(); Equal(11, n);
        var p = Player(); var gt = Obj("T", typeof(BoxCollider2D)).AddComponent<GenericTrigger>();
        // Activate is expected to re-enable the disabled collider.
        var bc = gt.GetComponent<BoxCollider2D>(); gt.methods.AddListener(() => n += 100); bc.enabled = false; gt.Activate();
        True(bc.enabled); gt.SendMessage("OnTriggerStay2D", p.GetComponent<BoxCollider2D>());
        // Only the player's collider triggers; the trigger's own collider adds nothing, keeping
        // the tens digit at 1.
        gt.SendMessage("OnTriggerStay2D", bc); Equal(111, n);
        var lt = Child(p.gameObject, "L").AddComponent<LandTrigger>(); lt.methods.AddListener(() => n += 1000); lt.Land();
        // Of the two LandTriggers, only one is expected to add its 1000.
        var lone = Add<LandTrigger>(); lone.methods.AddListener(() => n += 1000); lone.Land(); Equal(1111, n);
        var hid = Obj("H"); hid.SetActive(false); var so = Add<ShowObject>(); so.objects.Add(hid); so.Show();
        True(hid.activeSelf);
    }

    [Fact]
    public void P4_TouchButton()
    {
        // An orthographic main camera is needed so screen points map onto the button's world
        // position.
        var cam = Obj("Cam", typeof(Camera)); cam.tag = "MainCamera"; cam.GetComponent<Camera>().orthographic = true;
        var tb = Add<TouchButton>(); tb.transform.position = V(1, 1); tb.radius = 0.5f; int d = 0, h = 0, u = 0;
        tb.touchDownMethods.AddListener(() => d++); tb.touchMethods.AddListener(() => h++);
        // The point (712, 432) is expected to hit the button at (1, 1) with radius 0.5, while
        // (100, 100) misses.
        tb.touchUpMethods.AddListener(() => u++); Vector3 on = V(712, 432); Host.Mouse(0, true, V(100, 100)); Step();
        Equal((0, 0, 0), (d, h, u)); Host.Mouse(0, true, on); Step(3); Equal((1, 3, 0), (d, h, u));
        // The release step still counts one hold, then fires touch-up once and clears touched.
        Host.Mouse(0, false, on); Step(3); Equal((1, 4, 1), (d, h, u)); False(tb.touched);
        // Horizontal axis input is expected to count as another touch-down and hold.
        Host.Axis("Horizontal", 1); Step(); Equal((2, 5, 1), (d, h, u));
    }

    [Fact]
    public void P4_GravSwitchAndOverride()
    {
        var ir = Obj("I", typeof(Animator)); var src = Child(ir, "s", typeof(AudioSource)).GetComponent<AudioSource>();
        src.clip = Clip(1); var s = ir.AddComponent<IrysGravSwitchScript>(); s.anim = ir.GetComponent<Animator>();
        s.minSpeed = 1; s.maxSpeed = 3; s.speed = 0.5f;
        var go = Add<GravityOverride>(); go.gravDir = new Vector2(1, 0); Step();
        Vector3 G() => go.GetGravDir(Vector2.up);
        // Speed 0.5 between minSpeed 1 and maxSpeed 3 is expected to give the animator Speed 2,
        // the midpoint.
        Equal(2, s.anim.GetFloat("Speed")); s.Activate(); True(s.anim.GetBool("Active")); s.Deactivate();
        False(s.anim.GetBool("Active")); s.PlaySound(); True(src.isPlaying);
        Equal(V(1, 0), G()); go.reverse = true;
        // Reverse is expected to negate the fixed direction.
        Equal(V(-1, 0), G()); go.reverse = false; go.transform.position = V(0, 1);
        go.gravCenter = Obj("c").transform; go.gravCenter.position = V(0, 5); Step();
        // With a centre set, the argument acts as a position: (0, 5) - (0, 1) = (0, 4) and (0, 5)
        // - (0, 9) = (0, -4).
        Equal(V(0, 4), G()); Equal(V(0, -4), go.GetGravDir(new Vector2(0, 9))); go.gravDirTransform = Obj("d").transform;
        // A direction transform rotated 90 degrees is expected to override the centre and yield
        // (1, 0).
        go.gravDirTransform.rotation = Quaternion.Euler(0, 0, 90); True(V(1, 0) == G());
    }
}
