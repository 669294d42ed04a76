/*
 * Tests the enemy scripts: the Callie boss and the DeathSensei it spawns, EnemyScript hit
 * listeners, the Peko arrow spawner, the tarantula spawner and falling tarantulas, the Hosoinu and
 * devil, the Tako, and tracking. Short helpers build each enemy with the components and fields it
 * reads. Collisions are delivered by SendMessage with hand-built Collision2D or collider arguments
 * instead of physics. Until steps frame by frame up to a cap and then asserts, so a missed
 * condition fails the fact instead of looping forever.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Xunit.Assert;

public class EnemyTests : EngineTest
{
	/// <summary>
	/// Tests f before each frame and steps at most n times, 600 by default, then asserts that f
	/// holds.
	/// </summary>
	static void Until(System.Func<bool> f, int n = 600) { while (!f() && n-- > 0) Step(); True(f()); }
	static T Get<T>(Component c) => c.GetComponent<T>();
	static int N<T>() where T : Object => Object.FindObjectsOfType<T>().Length;
	static Collider2D Box(Component c) => c.GetComponent<Collider2D>();
	static AudioSource Au(Component c) => c.GetComponent<AudioSource>();
	static GameObject Body(string n, System.Type t) => Obj(n, typeof(Rigidbody2D), typeof(Animator), typeof(AudioSource), t);
	/// <summary>
	/// Treats vectors as equal within 0.001 and prints a on failure.
	/// </summary>
	static void Near(Vector3 a, Vector3 b) => True((a - b).magnitude < 1e-3f, $"{a}");
	static Transform At(string n, float x, float y) { var t = Obj(n).transform; t.position = new Vector3(x, y); return t; }
	/// <summary>
	/// The contact point is o's position and n is its normal. OnCollisionEnter2D is the default,
	/// and callers can pass OnCollisionStay2D instead.
	/// </summary>
	static void Hit(Component h, Component o, Vector2 n, string m = "OnCollisionEnter2D")
		=> h.SendMessage(m, new Collision2D(Box(h), Box(o), new ContactPoint2D(o.transform.position, n)));
	/// <summary>
	/// Turns off the player's simulation, so position and velocity change only through the scripts
	/// and the test itself.
	/// </summary>
	static PlayerScript Still(float x, float y) { var p = Player(new Vector3(x, y)); p.rb.simulated = false; return p; }
	/// <summary>
	/// Adds two death sounds; DeathSenseiLaunches expects the second to be played.
	/// </summary>
	static CharacterPack Pack() { var p = Add<CharacterPack>(); p.deathSounds.AddRange(new[] { Clip(1), Clip(1) }); return p; }

	/// <summary>
	/// Gravity is off and startLaunch is 2. The same builder supplies Callie's prefab and the
	/// standalone sensei.
	/// </summary>
	static DeathSenseiScript Sensei(GameObject g)
	{
		foreach (var t in new[] { typeof(Rigidbody2D), typeof(Animator), typeof(AudioSource), typeof(EnemyScript) }) g.AddComponent(t);
		var d = g.AddComponent<DeathSenseiScript>();
		d.rb = Get<Rigidbody2D>(d); d.rb.gravityScale = 0; d.anim = Get<Animator>(d); d.enScript = Get<EnemyScript>(d); d.startLaunch = 2;
		return d;
	}

	[Fact] public void E1_BossAttacksWalksToastsDiesAndRespawns()
	{
		Still(8, -2); Pack(); Add<ProgressScript>().joy = JoyState.Worst;
		var c = Body("Callie", typeof(EnemyScript)).AddComponent<CallieScript>();
		c.rb = Get<Rigidbody2D>(c); c.rb.gravityScale = 0; c.anim = Get<Animator>(c); c.aSource = Au(c); c.enScript = Get<EnemyScript>(c);
		// The respawn point starts inactive, and its activation is what the fact waits for after
		// defeat.
		c.target1 = At("t1", 4, 0); c.target2 = At("t2", 4, 3); c.respawnPoint = At("rp", 1, 1); c.respawnPoint.gameObject.SetActive(false);
		var pl = Obj("plane"); Child(pl, "a"); Child(pl, "b"); c.groundPlane = pl.transform;
		c.guhs.Add(Clip(1)); c.deathSenseiPrefab = Sensei(Host.Prefab("DS")).gameObject; c.speed = 4; c.nextAttack = 1;
		// For five frames Callie stays still and spawns nothing. Setting walkTime to 1 moves her
		// to Walking, spawns senseis, raises nextAttack to at least 5 and plays a sound.
		Step(5); Equal(CalliState.Still, c.currentState); Equal(0, N<DeathSenseiScript>());
		c.anim.SetFloat("walkTime", 1); Step();
		Equal(CalliState.Walking, c.currentState); NotEqual(0, N<DeathSenseiScript>()); True(c.nextAttack >= 5); True(c.aSource.isPlaying);
		Until(() => c.currentState == CalliState.Toasting); True(c.anim.GetBool("pulse"));
		Until(() => c.currentState == CalliState.Walking); False(c.anim.GetBool("pulse"));
		c.enScript.enState = EnemyState.Defeated;
		// Once Defeated, the respawn point activates and the ground plane's scale becomes zero.
		// The Dead state follows about 3 seconds later, checked to one decimal place.
		Until(() => c.respawnPoint.gameObject.activeSelf); Equal(Vector3.zero, pl.transform.localScale);
		float t0 = Time.time;
		Until(() => c.enScript.enState == EnemyState.Dead); Equal(3, Time.time - t0, 1);
		// Respawn moves Callie to the respawn point (1,1), sets Attacking and Still again, and
		// hides the point.
		c.Respawn(); Step();
		Equal(new Vector3(1, 1), c.transform.position); Equal(EnemyState.Attacking, c.enScript.enState);
		False(c.respawnPoint.gameObject.activeSelf); Equal(CalliState.Still, c.currentState);
	}

	[Fact] public void DeathSenseiLaunchesFallsAndIsDrawnIn()
	{
		var pack = Pack(); Still(3, -4);
		// The source is at the origin and the player at (3,-4), 5 units away. The launch velocity
		// (1.2,-1.6) is the unit direction (0.6,-0.8) times 2.
		var d = Sensei(Obj("DS")); d.Setup(At("s", 0, 0), 0.25f);
		Step(); Equal(0, d.currentState); Equal(Vector2.zero, d.rb.velocity);
		Until(() => d.currentState > 0); Near(new Vector2(1.2f, -1.6f), d.rb.velocity);
		Equal(pack.deathSounds[1], Au(d).clip); True(Au(d).isPlaying);
		// One frame after launch the state is 2; after 20 more frames the speed is 4, to three
		// places. A sideways velocity then moves the state to 3.
		Step(); Equal(2, d.currentState);
		Step(20); Equal(4, d.rb.velocity.magnitude, 3);
		d.rb.velocity = Vector2.right; Step(); Equal(3, d.currentState);
		// Setting eatable and Absorbing leads to the sensei's destruction.
		d.enScript.eatable = Obj("mouth"); d.enScript.enState = EnemyState.Absorbing;
		Until(() => d == null);
	}

	[Fact] public void HitRunsOnBounceUntilDestroyed()
	{
		// The listener counts each ItemCollision_Bounce. hit is true only until the next frame. A
		// disabled or destroyed EnemyScript adds no calls.
		var e = Add<EnemyScript>(); int n = 0; e.methods.AddListener(() => n++);
		Observer.ItemCollision_Bounce(); Equal(1, n); True(e.hit);
		Step(); False(e.hit);
		e.enabled = false; Observer.ItemCollision_Bounce(); e.enabled = true; Equal(1, n);
		Object.Destroy(e.gameObject); Step(); int k = n;
		Observer.ItemCollision_Bounce(); Equal(k, n);
	}

	static ArrowScript Arrow(GameObject g)
	{
		// Gravity is off, speed is 10 and the rest height is y = -1, which the arrow returns to
		// after each shot.
		g.AddComponent<Rigidbody2D>().gravityScale = 0; g.AddComponent<AudioSource>().clip = Clip(1);
		var a = g.AddComponent<ArrowScript>();
		a.rb = Get<Rigidbody2D>(a); a.aSource = Au(a); a.visibleTransform = g.transform; a.speed = 10; a.startPosY = -1;
		return a;
	}

	static PekoArrowSpawner Peko()
	{
		var s = Obj("Peko", typeof(BoxCollider2D)).AddComponent<PekoArrowSpawner>();
		s.arrowPrefab = Arrow(Host.Prefab("Arrow")).gameObject; s.volleyNum = 3; s.spawnInterval = 0.5f; s.onTimerMax = 0.1f;
		return s;
	}

	/// <summary>
	/// Sends n OnTriggerStay2D messages with p's collider, one frame apart.
	/// </summary>
	static void Stay(Component s, Component p, int n) { for (; n > 0; n--) { s.SendMessage("OnTriggerStay2D", Box(p)); Step(); } }

	[Fact] public void E2_VolleyArrowsShootResetAndLaughOutlivesLoad()
	{
		// The Laugh prefab sits at index 2 of the pack's objects.
		Pack().objects.AddRange(new[] { null, null, Host.Prefab("Laugh") });
		var s = Peko(); var p = Still(2, 0);
		// A fixed seed makes the arrow timing repeat from run to run.
		Random.InitState(7);
		// One stay spawns a full volley of volleyNum, which is 3.
		Stay(s, p, 1); Equal(3, N<ArrowScript>());
		var a = Object.FindObjectOfType<ArrowScript>();
		Until(() => a.shootTimer > 0);
		// While shootTimer runs, the arrow waits at y -1. It then shoots up at (0,10), rises above
		// 0 and finally resets to y -1 at rest.
		Step(5); False(a.shooting); Equal(-1, a.transform.position.y);
		Until(() => a.shooting, 20); Equal(new Vector2(0, 10), a.rb.velocity); True(a.aSource.isPlaying);
		Step(10); True(a.transform.position.y > 0);
		Until(() => !a.shooting, 60); Equal(-1, a.transform.position.y); Equal(Vector2.zero, a.rb.velocity);
		Host.RegisterScene("Next", 1, () => { });
		// The laugh is spawned before the scene load and survives it at z = -5, while the arrow is
		// destroyed.
		a.PlayPekoLaugh(); SceneManager.LoadScene("Next"); Step();
		Equal(-5, GameObject.Find("Laugh(Clone)").transform.position.z); True(a == null);
	}

	[Fact] public void PekoFiresOnlyWhilePlayerStaysOnItsSide()
	{
		Pack(); var s = Peko(); var p = Still(2, 0);
		// Forty frames of contact give two volleys, 6 arrows in all. Without contact, or with the
		// player at x = -2 on the far side, no more arrows appear. Turning the spawner 180° about
		// y makes that side count, and a third volley brings the total to 9.
		Stay(s, p, 40); Equal(6, N<ArrowScript>());
		Step(60); Equal(6, N<ArrowScript>());
		p.transform.position = new Vector3(-2, 0); Stay(s, p, 60); Equal(6, N<ArrowScript>());
		s.transform.rotation = Quaternion.Euler(0, 180, 0); Stay(s, p, 20); Equal(9, N<ArrowScript>());
	}

	/// <summary>
	/// Sets difficulty to d and caps it at 100.
	/// </summary>
	static GameManager GM(float d) { var g = Add<GameManager>(); g.items.difficulty = d; g.items.maxDifficulty = 100; return g; }

	static TarantulaSpawnerScript Spawner()
	{
		var pre = Host.Prefab("Tarantula"); pre.AddComponent<FallingTarantula>().speed = 1;
		pre.AddComponent<TarantulaScript>().tarantulaSprite = Child(pre, "Sprite");
		var s = Add<TarantulaSpawnerScript>(); s.tarantulaPrefab = pre;
		return s;
	}

	[Fact] public void E3_SpawnsByDifficultyTimeAliveAndSpeedTarantulasFallAndKill()
	{
		// None appear in the first 60 frames. The spawner's difficulty is 30 - aliveTimer/30.
		// Sizes fall between 0.75 and 1.25 and are copied to the sprite.
		var gm = GM(30); var p = Still(0, -100); var s = Spawner();
		Step(60); Equal(0, N<TarantulaScript>()); Until(() => N<TarantulaScript>() > 0);
		var ts = Object.FindObjectsOfType<TarantulaScript>();
		NotEmpty(ts); Equal(30 - gm.aliveTimer / 30, s.difficulty, 3);
		foreach (var t in ts) { InRange(t.transform.localScale.x, .75f, 1.25f); Equal(t.transform.localScale, t.tarantulaSprite.transform.localScale); }
		var f = Get<FallingTarantula>(ts[0]); float y = f.transform.position.y;
		Step(); True(f.transform.position.y < y);
		// A tarantula touch resets aliveTimer to 0.
		Touch(f, p); Equal(0, gm.aliveTimer);
		// aliveTimer 1200 gives 30 - 1200/30 = -10, which is held at 0. At difficulty 0 a resting
		// player gets no spawns, but moving at 20 brings new ones within 5 frames.
		gm.aliveTimer = 1200; Step(); int k = N<TarantulaScript>(); Step(60); Equal(0, s.difficulty); Equal(k, N<TarantulaScript>());
		p.rb.velocity = new Vector2(20, 0); Step(5); True(N<TarantulaScript>() > k);
	}

	[Fact] public void TarantulaCompoundsAndGoesByInvincibleOrNearPlayer()
	{
		// Layer 8 is named Player and the player is put on it.
		Host.layers[8] = "Player"; var p = Still(0, -100); p.gameObject.layer = 8;
		var gm = GM(0); var f = Add<FallingTarantula>(); f.speed = 2; Step();
		float r = f.rotSpeed; InRange(r, 200, 360);
		// SetDifficulty compounds: speed 2 × 1.5 × 1.5 = 4.5 per second, which is -4.5/60 per
		// frame. The spin is likewise 2.25 × rotSpeed/60.
		f.SetDifficulty(1.5f); f.SetDifficulty(1.5f);
		float y = f.transform.position.y, z = f.transform.eulerAngles.z; Step();
		Equal(-4.5f / 60, f.transform.position.y - y, 4); Equal(2.25f * r / 60, f.transform.eulerAngles.z - z, 2);
		// A touch without invincibility leaves the tarantula. With invincibility it is destroyed
		// and aliveTimer is not reset.
		Touch(f, p); Step(); True(f != null);
		Get<ItemCollision>(p).invincibility = true;
		Touch(f, p); Step(); True(f == null); True(gm.aliveTimer > 0);
		f = Add<FallingTarantula>(); Step(); True(f != null);
		// Moving the player up from y -100 to -40 destroys a fresh tarantula within one frame.
		p.transform.position = new Vector3(0, -40); Step(); True(f == null);
	}

	static HosoinuScript Hosoinu()
	{
		var h = Body("Hosoinu", typeof(BoxCollider2D)).AddComponent<HosoinuScript>();
		h.targetRb = Get<Rigidbody2D>(h); h.targetRb.gravityScale = 0; h.anim = Get<Animator>(h); h.aSource = Au(h);
		// Gravity is off, speed is 2 with dir 1, and startPos (-3,0) is where ResetCheckpoint
		// returns it.
		h.aSource.clip = Clip(1); h.speed = 2; h.dir = h.startDir = 1; h.jump = 20; h.grav = 5; h.startPos = new Vector3(-3, 0);
		return h;
	}

	[Fact] public void E4_HosoinuAndDevilMoveBounceKillAndReset()
	{
		var h = Hosoinu(); var p = Still(0, 1);
		var d = Obj("Devil", typeof(Rigidbody2D), typeof(Animator)).AddComponent<ListenerDevilScript>();
		d.rb = Get<Rigidbody2D>(d); d.anim = Get<Animator>(d); d.grav = 3;
		// Hosoinu moves at speed × dir = 2, and the devil falls at its grav of 3.
		Step(2); Equal(2, h.targetRb.velocity.x); Equal(-3, d.rb.velocity.y); True(d.transform.position.y < 0);
		// A contact from above turns the player's (1,-3) into (1,12), keeping x. It plays a sound
		// and reverses Hosoinu to -2 on the next frame.
		p.rb.velocity = new Vector2(1, -3); Hit(h, p, Vector2.up);
		Near(new Vector2(1, 12), p.rb.velocity); True(h.aSource.isPlaying);
		Step(); Equal(-2, h.targetRb.velocity.x);
		// A trigger from the player's "feet" child collider kills the player.
		h.SendMessage("OnTriggerEnter2D", Box(Child(p.gameObject, "feet", typeof(BoxCollider2D)).transform)); False(p.alive);
		// Kill freezes the devil in place for the next five frames.
		d.Kill(); float y = d.transform.position.y; Step(5); Equal(y, d.transform.position.y); True(d.dead);
		h.anim.SetBool("b", true); d.anim.SetBool("b", true);
		// ResetCheckpoint restores Hosoinu's position and direction, revives the devil, re-enables
		// its body and clears the animator bools, after which both move again.
		Observer.ResetCheckpoint();
		Equal(h.startPos, h.transform.position); Equal(1, h.dir); False(h.anim.GetBool("b"));
		False(d.dead); True(d.rb.simulated); False(d.anim.GetBool("b"));
		Step(); Equal(2, h.targetRb.velocity.x); True(d.transform.position.y < y);
	}

	[Fact] public void HosoinuPushesSidewaysOnlyThePlayerAndResetsToStartDir()
	{
		var h = Hosoinu(); var p = Still(0, 0); Step();
		// A stay from above raises vertical velocity from 3 to 8 and flips dir. A left-normal
		// contact yields (-5,0) and flips dir back.
		p.rb.velocity = new Vector2(0, 3); Hit(h, p, Vector2.up, "OnCollisionStay2D");
		Near(new Vector2(0, 8), p.rb.velocity); Equal(-1, h.dir);
		p.rb.velocity = Vector2.zero; Hit(h, p, Vector2.left);
		Near(new Vector2(-5, 0), p.rb.velocity); Equal(1, h.dir);
		// A rock with a body and bare ground both leave dir unchanged. A player contact with dir 0
		// leaves it nonzero.
		Hit(h, Obj("Rock", typeof(Rigidbody2D), typeof(BoxCollider2D)).transform, Vector2.up); Equal(1, h.dir);
		Hit(h, Obj("Ground", typeof(BoxCollider2D)).transform, Vector2.up); Equal(1, h.dir);
		h.dir = 0; Hit(h, p, Vector2.left); NotEqual(0, h.dir);
		// ResetCheckpoint uses startDir, so a startDir of -1 gives velocity -2.
		h.startDir = -1; Observer.ResetCheckpoint(); Step(); Equal(-2, h.targetRb.velocity.x);
	}

	/// <summary>
	/// The squish prefab starts at scale zero and is what LevelManager.tako spawns. Tako's own body
	/// is not simulated.
	/// </summary>
	static TakoScript Tako()
	{
		Add<GameManager>().playerHealth = 3;
		var pre = Host.Prefab("Squish"); pre.AddComponent<AudioSource>().clip = Clip(1); pre.AddComponent<SquishOutAnimation>();
		pre.transform.localScale = Vector3.zero; Add<LevelManager>().tako = pre;
		var t = Body("Tako", typeof(SpriteRenderer)).AddComponent<TakoScript>();
		t.boingStrength = 15; Get<Rigidbody2D>(t).simulated = false; Au(t).clip = Clip(1);
		return t;
	}

	/// <summary>
	/// Places p at (x, y) first, so the script judges above or beside from that position.
	/// </summary>
	static void Touch(Component t, Component p, float x, float y, string m = "OnTriggerEnter2D")
		{ p.transform.position = new Vector3(x, y); t.SendMessage(m, Box(p)); }

	[Fact] public void E5_TakoBouncesAboveStopsBesideAndSquishes()
	{
		var t = Tako(); var p = Still(0, 0);
		var tl = Obj("Long", typeof(Animator)).AddComponent<TakoLongScript>(); Step();
		t.bounceMethods.AddListener(tl.Squish);
		p.rb.velocity = new Vector2(2, -5); p.transform.rotation = Quaternion.Euler(0, 0, 30);
		// From above, the player's vertical velocity becomes boingStrength 15 while x is kept.
		// Rotation is cleared and bounceMethods triggers TakoLongScript.Squish.
		Touch(t, p, .2f, 1);
		Near(new Vector2(2, 15), p.rb.velocity); True(p.transform.rotation == Quaternion.identity); True(tl.anim.GetBool("Squish"));
		var sq = Object.FindObjectOfType<SquishOutAnimation>();
		// The squish effect's maxSize lies between 0.4 and 0.7. It grows toward that size and is
		// destroyed within 60 frames.
		InRange(sq.maxSize, .4f, .7f); True(Au(sq).isPlaying);
		Step(5); InRange(sq.transform.localScale.x, .01f, sq.maxSize);
		Until(() => sq == null, 60);
		// A side stay snaps the player to (0,1), stops it and plays the Tako sound.
		p.rb.velocity = new Vector2(3, 1); Touch(t, p, 1, .2f, "OnTriggerStay2D");
		Near(new Vector3(0, 1), p.transform.position); Near(Vector2.zero, p.rb.velocity); True(Au(t).isPlaying);
	}

	[Fact] public void TakoIsSilentWhileDeadOrWon()
	{
		var t = Tako(); var p = Still(0, 0); Step();
		// At zero health a bounce still sets 15, but a side touch stays silent. During victory
		// neither touch spawns a squish or plays a sound. Clearing victory restores the side
		// sound.
		GameManager.gameManager.playerHealth = 0;
		Touch(t, p, 0, 1); Equal(15, p.rb.velocity.y);
		Touch(t, p, 1, 0); False(Au(t).isPlaying);
		GameManager.gameManager.playerHealth = 3; MainScript.victory = true;
		Touch(t, p, 0, 1); Touch(t, p, 1, 0); Equal(0, N<SquishOutAnimation>()); False(Au(t).isPlaying);
		MainScript.victory = false; Touch(t, p, 1, 0); True(Au(t).isPlaying);
	}

	[Fact] public void TrackingMovesFacesAndDestroysRootNear()
	{
		var root = Obj("Root"); var g = Child(root, "Tracker", typeof(EnemyScript));
		var tr = g.AddComponent<TrackingScript>();
		// The target (3,4) is 5 away, so the unit direction is (0.6,0.8), which gives a
		// first-frame step of (0.6,0.8)/60 and a facing of atan2(4,3) ≈ 53.13°.
		tr.target = tr.distTarget = At("T", 3, 4); tr.speed = tr.acceleration = 1; tr.maxDist = 10; tr.snap = tr.destroyIfTargetNull = true;
		Step();
		Near(new Vector3(0.6f, 0.8f) / 60, g.transform.position); Equal(53.13f, g.transform.eulerAngles.z, 1); True(tr.speed > 1);
		// A maxDist of 1 is below the 5-unit distance, and the speed drops instead of growing.
		tr.maxDist = 1; float s = tr.speed; Step(); True(tr.speed < s);
		// Reaching the target destroys the tracker's root parent. A lone tracker is destroyed
		// within two frames of losing its target.
		tr.maxDist = 10; Until(() => root == null);
		var lone = Obj("Lone").AddComponent<TrackingScript>(); lone.target = lone.distTarget = At("G", 5, 5); lone.destroyIfTargetNull = true;
		Step(); Object.Destroy(lone.target.gameObject); Step(2); True(lone == null);
	}
}
