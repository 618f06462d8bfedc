// The three boss fights, the boss bar and the fight camera, driven by their clips' events.
using UnityEngine;
using Xunit;

public class BossTests
{
	static GameObject Obj(string name, float x, float y) { return Scenes.Obj(name, null, x, y, 0); }

	/// <summary>The arena's share of a level: the boss bar, the sky, no scrolling camera, and the boss.</summary>
	static GameObject Arena(string boss_name, params string[] clips)
	{
		GameObject manager = Obj("Boss_bar", 0, 0);
		Scenes.Add<PlaneBossManager>(manager);
		GameObject bar = Scenes.Obj("Bar", manager.transform, 0, 0, 0);
		Scenes.Add<Renderer>(bar);
		GameObject fill = Scenes.Obj("Bar_fill", bar.transform, 0, 0, 0);
		Scenes.Add<Renderer>(fill);
		// The fill starts 2 wide, the width the bar assertions measure against: 4/3 in the GMK
		// fight is two thirds of it.
		fill.transform.localScale = new Vector3(2, 1, 1);
		Scenes.Add<Renderer>(Scenes.Obj("Bar_frame", bar.transform, 0, 0, 0));
		Scenes.Add<PlaneBossHealth>(manager).heart_icons = fill;
		Scenes.Obj("Sky", null, 0, 0, 100, "Background_sky");
		Object.DestroyImmediate(Play.Find("Game_camera").GetComponent<CameraScrolling>());

		GameObject boss = Obj(boss_name, -15, 1);
		Scenes.Box(boss, 2, 20, 4, true);
		Scenes.Add<Renderer>(boss);
		Scenes.Add<AudioSource>(boss);
		Scenes.Add<AudioPlayer>(boss);
		Scenes.Clips(boss, clips);
		return boss;
	}

	/// <summary>
	/// Each weapon gets a kinematic rigidbody, which the physics step skips, so any movement the
	/// tests see comes from the boss scripts and not from gravity; its effect prefab is named after
	/// it with "_fx".
	/// </summary>
	static GameObject Weapon(string name, float x, float y)
	{
		GameObject weapon = Scenes.Obj(name, null, x, y, 0, "Weapon_boss");
		Scenes.Box(weapon, 0.5f, 0.5f, 0.5f, true);
		Scenes.Add<Rigidbody>(weapon).isKinematic = true;
		Scenes.Add<Weapon_boss>(weapon).target_FX = Scenes.Prefab(name + "_fx");
		return weapon;
	}

	/// <summary>
	/// Fires one hero ball at the boss and gives it a second to land; with big set, AddFireBall is
	/// called first so that this shot is a big ball.
	/// </summary>
	static void Shoot(bool big = false)
	{
		if (big) Play.Hero.AddFireBall();
		Host.Run(0.5f);
		Play.Get<TikratorControllerFinal>("Tikrator").DoFire();
		Host.Run(1);
	}

	static void Gmk()
	{
		// The events below tie boss methods to moments in these clips, such as SetReady when the
		// laugh starts, PopZombie and CheckZombie early and late in idle, and TouchMe in weak.
		GameObject boss = Arena("GMK", "GMK@idle", "GMK@laugh", "GMK@cry", "GMK@weak", "GMK@hit", "GMK@die1", "GMK@die3", "GMK@fire");
		Scenes.Event(boss, "GMK@laugh", 0, "SetReady");
		Scenes.Event(boss, "GMK@idle", 0.1f, "PopZombie");
		Scenes.Event(boss, "GMK@idle", 0.9f, "CheckZombie");
		Scenes.Event(boss, "GMK@weak", 0.1f, "TouchMe", 1);
		Scenes.Event(boss, "GMK@die1", 0.5f, "GoToLava");
		GMKProperties props = Scenes.Add<GMKProperties>(boss);
		props.start_area = Play.Zone("Start_area", 2, ZoneType.NONE);
		props.end_area = Play.Zone("End_area", -25, ZoneType.NONE);
		props.hit_platform = Obj("Hit_platform", -15, -2);
		props.lava_floor = Obj("Lava_floor", -15, -5);
		props.kill_FX = Scenes.Prefab("Kill_fx");
		// The same hedgehog, spider and bird serve all three waves, so whichever wave pops, its
		// zombies are these three clones.
		props.enemis_lvl1 = props.enemis_lvl2 = props.enemis_lvl3 = new[] { Scenes.Enemy("Zombie_h", "Hedgehog"), Scenes.Enemy("Zombie_s", "Spider"), Scenes.Enemy("Zombie_b", "Bird") };
		props.hedgehog_anchor = Obj("Anchor_h", -20, 1.01f);
		props.spider_anchor = Obj("Anchor_s", -18, 1.01f);
		props.bird_anchor = Obj("Anchor_b", -16, 4);
		props.sound_liste = Scenes.Sounds(3);
		GMKController ctrl = Scenes.Add<GMKController>(boss);
		ctrl.fight_point = Play.Zone("Fight_point", -3, ZoneType.FIGHT_POINT);
		ctrl.end_FX = Scenes.Prefab("Smoke");
		ctrl.lava_tube = Obj("Lava_tube", -15, -3);
		ctrl.lava_canon = Obj("Lava_canon", -15, -4);
		// The lava wall starts far below the arena at y -30 and carries a DeadWall, which the
		// winning test expects to be in action after the hero walks on.
		ctrl.lava_wall = Obj("Lava_wall", 0, -30);
		Scenes.Add<DeadWall>(ctrl.lava_wall);
		Play.Zone("Gmk_point", -6.5f, ZoneType.GMK_POINT);
	}

	/// <summary>
	/// Five 1-point hits on each enemy are enough for IsAllDead to hold afterwards; the 0.1 s run
	/// lets the deaths take effect before anything is checked.
	/// </summary>
	static void KillWave()
	{
		foreach (EnemyProperties zombie in Object.FindObjectsOfType(typeof(EnemyProperties)))
			for (int hit = 0; hit < 5; hit++) zombie.AddDamage(1);
		Host.Run(0.1f);
	}

	[Fact]
	public void GmkFightsWithWavesThenSinksIntoTheLava()
	{
		Play.Level(extra: Gmk);
		Play.Walk(1, 0.4f);
		// One frame after walking in, the fight is expected to be under way: sound 3 on the game
		// screen, the fight point's trigger off, the bar shown, the camera at z 80 and End_area
		// turned into a go-back zone.
		Host.Frame();
		CameraGameScreen screens = Play.One<CameraGameScreen>();
		Assert.Same(screens.sound_list[3], screens.GetComponent<AudioSource>().clip);
		Assert.False(Play.Get<BoxCollider>("Fight_point").enabled);
		Assert.True(Play.Get<Renderer>("Bar_fill").enabled);
		Assert.Equal(80, Play.Find("Game_camera").transform.position.z);
		Assert.Equal(ZoneType.GO_BACK_ZONE, Play.Get<ZoneInstruction>("End_area").type_zone);
		GameObject boss = Play.Find("GMK");
		GMKProperties props = boss.GetComponent<GMKProperties>();

		// By 0.2 s, past idle's PopZombie event at 0.1 s, a spider clone is expected out.
		Host.Run(0.2f);
		Assert.NotNull(Play.Find("Zombie_s(Clone)"));
		Assert.False(props.IsAllDead());
		// The boss is forced into its weak clip, yet with the wave still alive the shot is
		// expected to leave health at 3.
		boss.animation.Play("GMK@weak");
		Shoot();
		Assert.Equal(3, props.GetCurrentHealth());

		KillWave();
		Assert.True(props.IsAllDead());
		boss.animation.Play("GMK@idle");
		// Two seconds of idle pass its CheckZombie event at 0.9 s, after which the dead wave's
		// clones are expected to be gone and the next shot to count.
		Host.Run(2);
		Assert.Null(Play.Find("Zombie_s(Clone)"));
		Shoot();
		Assert.Equal(2, props.GetCurrentHealth());
		// 2 health left of the 3 asserted before: 2 × 2 / 3 = 4/3 of fill width.
		Assert.Equal(4 / 3f, Play.Find("Bar_fill").transform.localScale.x, 3);

		// The big ball takes the last 2 health, so the fill ends at 0 and is hidden, End_area is
		// removed and the lava floor sinks.
		Shoot(big: true);
		Host.Run(1.5f);
		Assert.True(boss.GetComponent<GMKController>().IsWaitToDie());
		Assert.Equal(0, Play.Find("Bar_fill").transform.localScale.x);
		Assert.False(Play.Get<Renderer>("Bar_fill").enabled);
		Assert.Null(Play.Find("End_area"));
		// Lava_floor started at y -5, so -9 is 4 lower.
		Assert.Equal(-9, Play.Find("Lava_floor").transform.position.y, 2);

		Play.Walk(1, 0.5f);
		Host.Run(1);
		Assert.True(Play.Get<DeadWall>("Lava_wall").IsInAction());
		Assert.True(boss.transform.position.y > 1);
		Assert.Equal(ZoneType.GO_BACK_ZONE, Play.Get<ZoneInstruction>("Gmk_point").type_zone);
	}

	[Fact]
	public void GmkFightStartsOverWhenTheHeroLosesALife()
	{
		Play.Level(extra: Gmk);
		Play.Walk(1, 0.4f);
		Host.Run(0.3f);
		Assert.NotNull(Play.Find("Zombie_h(Clone)"));
		// RemoveLive runs as a coroutine; one frame later the fight is expected to be undone, with
		// zombies gone, the fight point armed again, Start_area removed and health back at 3.
		Play.Hero.StartCoroutine(Play.Hero.RemoveLive());
		Host.Frame();
		Assert.Empty(Object.FindObjectsOfType(typeof(EnemyProperties)));
		Assert.True(Play.Get<BoxCollider>("Fight_point").enabled);
		Assert.Null(Play.Find("Start_area"));
		Assert.Equal(3, Play.Get<GMKProperties>("GMK").GetCurrentHealth());
		// The bar is only hidden one frame after the rest of the reset.
		Host.Frame();
		Assert.False(Play.Get<Renderer>("Bar_fill").enabled);

		// After a second the hero can walk in again, and the same fight restarts with a fresh
		// wave.
		Host.Run(1);
		Play.Walk(1, 0.4f);
		Host.Run(0.3f);
		Assert.NotNull(Play.Find("Zombie_h(Clone)"));
		KillWave();
		Assert.True(Play.Get<GMKProperties>("GMK").IsAllDead());
	}

	[Fact]
	public void RockGiantAttacksOpensToShotsAndDies()
	{
		Play.Level(extra: () =>
		{
			GameObject boss = Arena("Rock", "GeantRock@Intro", "GeantRock@Cry", "GeantRock@Fire1", "GeantRock@Hit", "GeantRock@Die", "GeantRock@Idle");
			Scenes.Event(boss, "GeantRock@Intro", 0, "SetReady");
			Scenes.Event(boss, "GeantRock@Fire1", 0.1f, "Attack_1");
			Scenes.Event(boss, "GeantRock@Fire1", 0.2f, "Attack_2");
			Scenes.Event(boss, "GeantRock@Fire1", 0.6f, "TouchMe", 1);
			Scenes.Event(boss, "GeantRock@Idle", 0.1f, "Jump", 0, 0.2f);
			Scenes.Event(boss, "GeantRock@Die", 0.5f, "Death");
			RockGeantProperties props = Scenes.Add<RockGeantProperties>(boss);
			props.start_area = Play.Zone("Start_area", 2, ZoneType.NONE);
			props.end_area = Play.Zone("End_area", -25, ZoneType.NONE);
			props.zone_left = Obj("Zone_left", -24, 1);
			props.zone_right = Obj("Zone_right", 0, 1);
			// Three stones hang at y 10 over x -12, -9 and -6, and one crystal sits low at x -12.
			props.stones = new[] { Weapon("Stone_0", -12, 10), Weapon("Stone_1", -9, 10), Weapon("Stone_2", -6, 10) };
			props.crystals = new[] { Weapon("Crystal_0", -12, 0.5f) };
			props.sound_liste = Scenes.Sounds(3);
			RockGeantController ctrl = Scenes.Add<RockGeantController>(boss);
			ctrl.fight_camera = Play.Zone("Rock_point", -3, ZoneType.FIGHT_POINT);
			ctrl.heart = Obj("Heart", -40, 5);
			ctrl.end_FX = Scenes.Prefab("Explosion");
		});
		Play.Walk(1, 0.4f);
		Host.Frame();
		Transform cam = Play.Find("Game_camera").transform;
		// The Rock fight puts the camera at z 60, against 80 for GMK, and has it follow Rock_point
		// while the boss's own box stays off.
		Assert.Equal(60, cam.position.z);
		Assert.Same(Play.Find("Rock_point").transform, cam.GetComponent<CameraSmoothFollow2D>().target);
		Assert.False(Play.Get<BoxCollider>("Rock").enabled);
		// By 0.2 s the first stone is expected to be falling and the crystal rising, while the
		// last stone still hangs at 10.
		Host.Run(0.2f);
		Assert.True(Play.Find("Stone_0").transform.position.y < 9.5f);
		Assert.Equal(10, Play.Find("Stone_2").transform.position.y);
		Assert.True(Play.Find("Crystal_0").transform.position.y > 0.6f);
		// A turn of 335 degrees about y has a quaternion y of sin(335°/2), so this checks the
		// crystal's turn.
		Assert.Equal(System.MathF.Sin(335 * Mathf.Deg2Rad / 2), Play.Find("Crystal_0").transform.rotation.y, 3);
		Host.Run(3);
		// After 3 s more the camera has settled on Rock_point's x of -3, at y 1 and z 60, within
		// 0.1, and the boss can be hit.
		Play.Near(new Vector3(-3, 1, 60), cam.position, 0.1f);
		Assert.True(Play.Get<BoxCollider>("Rock").enabled);

		Shoot();
		RockGeantProperties boss_props = Play.Get<RockGeantProperties>("Rock");
		Assert.Equal(8, boss_props.GetCurrentHealth());
		Play.Find("Rock").animation.Play("GeantRock@Idle");
		// Idle's Jump event at 0.1 s is expected to carry the boss from x -15 to about -27 within
		// 0.6 s.
		Host.Run(0.6f);
		Assert.Equal(-27, Play.Find("Rock").transform.position.x, 1);
		// A big ball and two normal ones finish off the 8 health left; the boss is then gone, its
		// explosion scaled 200, and the camera follows the hero again.
		Shoot(big: true);
		Shoot();
		Shoot();
		Host.Run(1);
		Assert.Null(Play.Find("Rock"));
		Assert.Equal(new Vector3(200, 200, 200), Play.Find("Explosion(Clone)").transform.localScale);
		Assert.Same(Play.Find("Tikrator").transform, cam.GetComponent<CameraSmoothFollow2D>().target);
		Assert.False(Play.Get<Renderer>("Bar_fill").enabled);
		Host.Run(5);
		// The heart left at (-40, 5) is expected to end near (-3, 3, 0) after 5 s.
		Play.Near(new Vector3(-3, 3, 0), Play.Find("Heart").transform.position);
	}

	static void Blob()
	{
		GameObject boss = Arena("Blob", "LavaBoss@Idle", "LavaBoss@Attack", "LavaBoss@Die", "LavaBoss@Blink");
		Scenes.Event(boss, "LavaBoss@Idle", 0, "SetReady");
		// SetInAttack(1) at 0.1 and SetInAttack(0) at 0.99 bracket the attack, with the push at
		// 0.2 in between.
		Scenes.Event(boss, "LavaBoss@Attack", 0.1f, "SetInAttack", 1);
		Scenes.Event(boss, "LavaBoss@Attack", 0.2f, "Attack_push", 1);
		Scenes.Event(boss, "LavaBoss@Attack", 0.99f, "SetInAttack", 0);
		VoclanoBlobProperties props = Scenes.Add<VoclanoBlobProperties>(boss);
		props.start_area = Play.Zone("Start_area", 2, ZoneType.NONE);
		props.end_area = Play.Zone("End_area", -25, ZoneType.NONE);
		// The two tubes are kinematic weapons at y -1 on either side of the boss; the push is
		// expected to raise them.
		props.tube_left = Weapon("Tube_left", -24, -1);
		props.tube_right = Weapon("Tube_right", 0, -1);
		VoclanoBlobController ctrl = Scenes.Add<VoclanoBlobController>(boss);
		ctrl.fight_camera = Play.Zone("Blob_point", -3, ZoneType.FIGHT_POINT);
		ctrl.heart = Obj("Heart", -40, 5);
		ctrl.end_FX = Scenes.Prefab("Explosion");
		GameObject tentacle = Scenes.Obj("Tentacle", null, -12, 1, 0);
		Scenes.Box(tentacle, 1, 4, 4, true);
		Scenes.Add<VoclanoBlobTentacules>(tentacle).target_FX = Scenes.Prefab("Splash");
	}

	[Fact]
	public void VolcanoBlobPushesTubesHurtsWhileAttackingAndDies()
	{
		Play.Level(extra: Blob);
		Play.Walk(1, 0.4f);
		Host.Run(0.2f);
		Assert.Equal(60, Play.Find("Game_camera").transform.position.z);
		GameObject boss = Play.Find("Blob");
		VoclanoBlobProperties props = boss.GetComponent<VoclanoBlobProperties>();
		// One normal shot is expected to bring the blob to 8 health.
		Shoot();
		Assert.Equal(8, props.GetCurrentHealth());

		boss.animation.Play("LavaBoss@Attack");
		// 0.3 s into Attack is past both SetInAttack(1) and Attack_push, so the boss is attacking
		// and the right tube has risen from -1 to above -0.5.
		Host.Run(0.3f);
		Assert.True(boss.GetComponent<VoclanoBlobController>().IsInAttack());
		Assert.True(Play.Find("Tube_right").transform.position.y > -0.5f);
		// Moving the tentacle onto the hero during the attack is expected to cost half a point of
		// health, leaving 2.5.
		Play.Find("Tentacle").transform.position = Play.Find("Tikrator").transform.position;
		Host.Frame();
		Assert.Equal(2.5f, Play.Hero.GetHealth());
		// Put back at x -12, on the way to the boss at x -15, the tentacle is expected to stop the
		// next ball, so no ball is left and health stays at 8.
		Play.Find("Tentacle").transform.position = new Vector3(-12, 1, 0);
		Play.Get<TikratorControllerFinal>("Tikrator").DoFire();
		Host.Run(0.5f);
		Assert.Null(Play.Find("Normal_ball(Clone)"));
		Assert.Equal(8, props.GetCurrentHealth());

		Shoot(big: true);
		Shoot();
		Shoot();
		// Half a second after the last shot the blob is still there; it is gone two seconds later,
		// with an explosion scaled 100.
		Host.Run(0.5f);
		Assert.NotNull(Play.Find("Blob"));
		Host.Run(2);
		Assert.Null(Play.Find("Blob"));
		Assert.Equal(new Vector3(100, 100, 100), Play.Find("Explosion(Clone)").transform.localScale);
		Host.Run(5);
		Play.Near(new Vector3(-3, 3, 0), Play.Find("Heart").transform.position);
	}

	[Fact]
	public void VolcanoBlobIntroPlaysOnceAndResetLeavesTheAttack()
	{
		Play.Level(extra: Blob);
		// Blink is started before the hero walks in; 2.8 s into the fight no clip is expected to
		// be playing.
		Play.Find("Blob").animation.Play("LavaBoss@Blink");
		Play.Walk(1, 0.4f);
		Host.Run(2.8f);
		Assert.False(Play.Find("Blob").animation.isPlaying);
		VoclanoBlobController ctrl = Play.Get<VoclanoBlobController>("Blob");
		// Forcing the attack flag on and then losing a life checks that the reset clears the flag
		// and arms Blob_point again.
		ctrl.SetInAttack(1);
		Play.Hero.StartCoroutine(Play.Hero.RemoveLive());
		Host.Run(0.1f);
		Assert.False(ctrl.IsInAttack());
		Assert.True(Play.Get<BoxCollider>("Blob_point").enabled);
	}
}
