// Hero jobs: controls, moving, firing, pickups, damage and lives, the in-level HUD.
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests
{
	/// <summary>
	/// Looked up afresh on every use, so these follow the new hero when a test loads a second
	/// level.
	/// </summary>
	static GameObject Hero { get { return Play.Find("Tikrator"); } }
	static TikratorControllerFinal Ctrl { get { return Hero.GetComponent<TikratorControllerFinal>(); } }

	/// <summary>
	/// A trigger sphere at y 1 tagged Item, with an effect prefab named after it and a 0.1 s pickup
	/// clip.
	/// </summary>
	static GameObject Item(string name, float x, ItemsType type)
	{
		GameObject item = Scenes.Obj(name, null, x, 1, 0, "Item");
		Scenes.Add<SphereCollider>(item).isTrigger = true;
		Scenes.Add<Renderer>(item);
		ItemPickup pickup = Scenes.Add<ItemPickup>(item);
		pickup.type = type;
		pickup.FX = Scenes.Prefab(name + "_fx").transform;
		pickup.sound_item_pickup = new AudioClip("pickup", 0.1f);
		return item;
	}

	/// <summary>
	/// The tag picks the enemy kind; the target stands at y 1.01 with a CharacterController and a
	/// 1.4-wide box.
	/// </summary>
	static GameObject Target(string name, float x, string tag)
	{
		GameObject target = Scenes.Obj(name, null, x, 1.01f, 0, tag);
		Scenes.Add<CharacterController>(target);
		Scenes.Box(target, 1.4f, 1.4f, 4, true);
		Scenes.Add<Animation>(target);
		Scenes.Add<EnemyController>(target);
		Scenes.Add<EnemyProperties>(target);
		return target;
	}

	[Fact]
	public void KeyboardRunsJumpsAndTurnsTheHero()
	{
		Play.Level();
		Host.Run(0.2f);
		float ground = Hero.transform.position.y;
		// A Horizontal axis of +1 drives the hero toward -x: after 0.5 s it is expected between
		// -5.5 and -4.5, running at -10 and facing -x.
		Host.SetAxis("Horizontal", 1);
		Host.Run(0.5f);
		Assert.InRange(Hero.transform.position.x, -5.5f, -4.5f);
		Assert.Equal(-10, Ctrl.GetVelocity().x, 2);
		Assert.True(Hero.transform.forward.x < -0.9f);
		// Two frames after Jump, horizontal speed is expected to be -12.5, faster than the -10 on
		// the ground.
		Host.Press("Jump");
		Host.Frame();
		Host.Frame();
		Assert.Equal(-12.5f, Ctrl.GetVelocity().x, 2);
		float top = ground, slowest = 0;
		// 90 frames record the peak height and the most negative vertical speed; the fall is
		// expected to reach -20 exactly and go no lower.
		for (int i = 0; i < 90; i++)
		{
			Host.Frame();
			top = Mathf.Max(top, Hero.transform.position.y);
			slowest = Mathf.Min(slowest, Ctrl.GetVelocity().y);
		}
		Assert.InRange(top - ground, 4.3f, 5.2f);
		Assert.Equal(-20, slowest, 2);
	}

	[Fact]
	public void OnScreenPadAndButtonsDriveTheHeroLikeTheKeys()
	{
		Play.Level();
		// Turning gui_move on lets the on-screen pad and buttons drive the hero in place of the
		// keys.
		Ctrl.gui_move.enable = true;
		Host.Run(0.2f);
		Host.Mouse(Scenes.Point(Play.Find("Right_button")), true);
		Host.Run(0.5f);
		Assert.Equal(1, Play.One<PlaneCrossPad>().GetX());
		Assert.InRange(Hero.transform.position.x, -5.5f, -4.5f);
		Host.Mouse(Scenes.Point(Play.Find("Up_button")), true);
		Host.Frame();
		Assert.Equal(1, Play.One<PlaneCrossPad>().GetY());
		Host.Mouse(Vector3.zero, false);
		Vector3 left = Scenes.Point(Play.Find("Left_button"));
		// A stationary touch on Left_button for 0.2 s, then no touches at all: the hero must then
		// stay put, with no errors logged.
		Host.Touches(new Touch { position = new Vector2(left.x, left.y), phase = TouchPhase.Stationary });
		Host.Run(0.2f);
		Host.Touches();
		Host.Frame();
		float stopped = Hero.transform.position.x;
		Host.Run(0.2f);
		Assert.Empty(Host.Errors);
		Assert.Equal(stopped, Hero.transform.position.x, 2);
		// The jump button alone is expected to lift the hero above y 3 within 0.3 s.
		Play.Click("Jump_button");
		Host.Run(0.3f);
		Assert.True(Hero.transform.position.y > 3);
	}

	[Fact]
	public void ClimbZoneHoldsTheHeroWithoutGravityAndClimbs()
	{
		Play.Level(extra: () =>
		{
			GameObject ladder = Scenes.Obj("Ladder", null, 0, 7, 0);
			Scenes.Box(ladder, 2, 10, 4, true);
			Scenes.Add<ZoneInstruction>(ladder).type_zone = ZoneType.CLIMB_ZONE;
		});
		// Jumping into the climb zone, the hero is expected to hang above 1.2 instead of dropping
		// back to the ground.
		Host.Run(0.2f);
		Host.Press("Jump");
		Host.Run(1.5f);
		float hang = Hero.transform.position.y;
		Assert.True(hang > 1.2f);
		Host.SetAxis("Vertical", 1);
		Host.Run(0.3f);
		// 2.5 to 3.5 units in 0.3 s is a climb of about 10 units a second, and a w of 1 means the
		// hero has not turned.
		Assert.InRange(Hero.transform.position.y - hang, 2.5f, 3.5f);
		Assert.Equal(1, Hero.transform.rotation.w, 3);
	}

	[Fact]
	public void MovingPlatformCarriesTheHero()
	{
		// The lift moves within a range of 4; the hero standing on it must keep its offset from
		// the lift to within 0.3 while the lift travels more than 1.
		Play.Level(extra: () => Play.Platform("Lift", 6, MovementType.HORIZONTAL).move_range = 4);
		Host.Run(0.3f);
		Transform lift = Play.Find("Lift").transform;
		float offset = Hero.transform.position.x - lift.position.x, from = lift.position.x;
		Host.Run(1.5f);
		Assert.True(lift.position.x - from > 1);
		Assert.InRange(Hero.transform.position.x - lift.position.x - offset, -0.3f, 0.3f);
	}

	[Fact]
	public void WalkingIntoAMovableBlockPushesIt()
	{
		Play.Level(extra: () =>
		{
			// The block's rigidbody is not kinematic, so gravity acts on it, yet it must keep y 1
			// while the hero pushes it past x -4.
			GameObject bloc = Scenes.Obj("Bloc", null, -3, 1, 0, "BlocMovable");
			Scenes.Box(bloc, 1.5f, 2, 2, false);
			Scenes.Add<Rigidbody>(bloc);
			Scenes.Add<ItemAction>(bloc).movement = MovementType.MOVEABLE;
		});
		Host.Run(0.2f);
		Assert.Equal(-3, Play.Find("Bloc").transform.position.x, 3);
		Host.SetAxis("Horizontal", 1);
		Host.Run(0.6f);
		Assert.True(Play.Find("Bloc").transform.position.x < -4);
		Assert.Equal(1, Play.Find("Bloc").transform.position.y, 2);
	}

	/// <summary>
	/// Empty Awake and Update keep the controller's own logic out, so state shows only what
	/// SetGrounded last received, and -1 means it was never called.
	/// </summary>
	class GroundSpy : TikratorControllerFinal
	{
		public int state = -1;
		public override void Awake() { }
		public override void Update() { }
		public override void SetGrounded(int grounded) { state = grounded; }
	}

	[Fact]
	public void FeetStandOnMovableBlocks()
	{
		Play.Scene(() =>
		{
			Scenes.Add<GroundSpy>(Scenes.Obj("Spy", null, 0, 0, 0));
			GameObject feet = Scenes.Obj("Feet", null, 0, 0, 0);
			Scenes.Box(feet, 1, 0.2f, 1, true);
			Scenes.Add<Rigidbody>(feet).isKinematic = true;
			Scenes.Add<TikratorFeetController>(feet);
			// The block sits just under the feet; moving it to y -5 takes it away, so the next
			// report is 0.
			Scenes.Box(Scenes.Obj("Bloc", null, 0, -0.5f, 0, "BlocMovable"), 2, 1, 2, false);
		});
		Host.Frame();
		Assert.Equal(1, Play.One<GroundSpy>().state);
		Play.Find("Bloc").transform.position = new Vector3(0, -5, 0);
		Host.Frame();
		Assert.Equal(0, Play.One<GroundSpy>().state);
	}

	[Fact]
	public void FireClipShootsABallTowardTheFacingSideOncePerRate()
	{
		Play.Level(extra: () => Target("Target", -8, "Hedgehog"));
		Host.Run(0.2f);
		Host.Press("Fire1");
		Host.Run(0.2f);
		// The fire clip is expected to have spawned a normal ball within 0.2 s.
		GameObject ball = Play.Find("Normal_ball(Clone)");
		Assert.NotNull(ball);
		float x = ball.transform.position.x;
		// A second DoFire straight away must not add a ball, since the fire rate has not passed.
		Ctrl.DoFire();
		Assert.Single(Object.FindObjectsOfType(typeof(Weapon_hero)));
		Host.Run(0.1f);
		// The ball moves more than 1 unit toward -x in 0.1 s.
		Assert.True(ball.transform.position.x < x - 1);
		Host.Run(0.6f);
		// One normal ball is expected to leave the hedgehog on health 3 and to be gone.
		Assert.Equal(3, Play.Get<EnemyProperties>("Target").health);
		Assert.Null(Play.Find("Normal_ball(Clone)"));
		// Once the ball is gone, DoFire is expected to give one new ball.
		Ctrl.DoFire();
		Assert.Single(Object.FindObjectsOfType(typeof(Weapon_hero)));
	}

	[Fact]
	public void BigBallBreaksBlocksAndHitsHarder()
	{
		Play.Level(extra: () =>
		{
			// The breakable block stands between the hero and the spider at x -8.
			GameObject bloc = Scenes.Obj("Bloc", null, -5, 1.5f, 0, "BlocDestroyable");
			Scenes.Box(bloc, 1, 3, 4, false);
			Scenes.Clips(bloc, "BlocBreakable");
			ItemAction action = Scenes.Add<ItemAction>(bloc);
			action.movement = MovementType.DESTROYABLE;
			action.smoke_destroy = Scenes.Prefab("Bloc_smoke");
			Target("Target", -8, "Spider");
		});
		Host.Run(0.2f);
		// A normal ball is expected to stop at the block and leave it standing.
		Ctrl.DoFire();
		Host.Run(0.6f);
		Assert.Null(Play.Find("Normal_ball(Clone)"));
		Assert.NotNull(Play.Find("Bloc"));

		// After AddFireBall the shot is expected to break the block, and the next shot to leave
		// the spider on health 1.
		Play.Hero.AddFireBall();
		Ctrl.DoFire();
		Host.Run(0.6f);
		Assert.Null(Play.Find("Bloc"));
		Ctrl.DoFire();
		Host.Run(0.6f);
		Assert.Equal(1, Play.Get<EnemyProperties>("Target").health);
	}

	[Fact]
	public void PickupsGiveKeyBallsHeartsAndHealth()
	{
		Play.Level(extra: () =>
		{
			// Items sit every 2 units from x -3 to -11 along the hero's run toward -x.
			Item("Key", -3, ItemsType.KEY);
			Item("Big_ball", -5, ItemsType.BIG_BALL);
			Item("Rafale", -7, ItemsType.RAFALE_BALL);
			Item("Extra_heart", -9, ItemsType.EXTRA_HEART);
			Item("Heart", -11, ItemsType.HEART);
		});
		TikratorProperties props = Play.Hero;
		Host.SetAxis("Horizontal", 1);
		// At 10 units a second, 1.15 s carries the hero from near x 0 past every item, yet the
		// Heart item is expected to still be in place afterwards.
		Host.Run(1.15f);
		Assert.True(props.HasKey());
		Assert.True(props.IsBigBall());
		// The RAFALE_BALL pickup is expected to set the fire rate to 0.4.
		Assert.Equal(0.4f, Ctrl.fire.fire_rate);
		Assert.Equal(3, props.GetHearts());
		Assert.Equal(3, GameManager.GetInstance().GetTikratorHearts());
		Assert.Equal(4, props.GetHealth());
		Assert.NotNull(Play.Find("Heart"));
		Assert.Equal(3, props.GetCoins());

		// After 1 point of damage, walking back toward +x over x -11 is expected to take the heart
		// and bring health back to 4.
		props.StartCoroutine(props.AddDamage(1));
		Host.Run(0.25f);
		Host.SetAxis("Horizontal", -1);
		Host.Run(0.3f);
		Assert.Equal(4, props.GetHealth());
		Assert.Null(Play.Find("Heart"));
	}

	[Fact]
	public void EnemyContactTakesHealthThenLeavesTheHeroUntouchable()
	{
		// The spider stands in the hero's path at x -3.
		Play.Level(extra: () => Target("Spider", -3, "Spider"));
		TikratorProperties props = Play.Hero;
		Host.SetAxis("Horizontal", 1);
		Host.Run(0.3f);
		// Contact is expected to cost half a point, leaving 2.5.
		Assert.Equal(2.5f, props.GetHealth());
		props.StartCoroutine(props.AddDamage(1));
		// Damage right after the contact is ignored; after another 1.6 s it counts again, leaving
		// 1.5.
		Assert.Equal(2.5f, props.GetHealth());
		Host.Run(1.6f);
		props.StartCoroutine(props.AddDamage(1));
		Assert.Equal(1.5f, props.GetHealth());
	}

	[Fact]
	public void LosingLivesRespawnsTheHeroUntilGameOver()
	{
		Play.Level(extra: () =>
		{
			GameObject pit = Scenes.Obj("Pit", null, -6, 1, 0);
			Scenes.Box(pit, 1, 4, 4, true);
			Scenes.Add<ZoneInstruction>(pit).type_zone = ZoneType.KILL_ZONE;
		});
		TikratorProperties props = Play.Hero;
		Host.Run(0.2f);
		// 2.5 of damage leaves only 0.5; the hero is moved to x 5, clear of the pit at x -6, while
		// the 1.6 s before it can be hurt again pass.
		props.StartCoroutine(props.AddDamage(2.5f));
		Hero.transform.position = new Vector3(5, 1.01f, 0);
		Host.Run(1.6f);
		// This hit costs a life: 2 lives left, health back at 3, and the hero is not ready until
		// 0.6 s later, when it is back at (0, 1.01, 0).
		props.StartCoroutine(props.AddDamage(0.5f));
		Assert.Equal(2, props.lives);
		Assert.Equal(3, props.GetHealth());
		Assert.False(props.IsReady());
		Host.Run(0.6f);
		Assert.True(props.IsReady());
		Play.Near(new Vector3(0, 1.01f, 0), Hero.transform.position, 0.05f);

		Host.SetAxis("Horizontal", 1);
		// Walking from x 0 toward the pit at x -6 at about 10 units a second should cost the next
		// life well inside 120 frames; the loop stops as soon as it does.
		for (int i = 0; i < 120 && props.lives == 2; i++) Host.Frame();
		Host.SetAxis("Horizontal", 0);
		Assert.Equal(1, props.lives);

		// With no lives left, RemoveLive is expected to show the dead screen within a second.
		props.lives = 0;
		props.StartCoroutine(props.RemoveLive());
		Host.Run(1);
		Assert.True(Play.Get<ScreenStandard>("Dead_screen").IsShowing());
	}

	[Fact]
	public void InLevelHudShowsCoinsLivesKeyAndHearts()
	{
		Play.Level();
		TikratorProperties props = Play.Hero;
		Host.SetAxis("Horizontal", 1);
		Host.Run(0.8f);
		Host.SetAxis("Horizontal", 0);
		props.AddKeys();
		Host.Run(0.1f);
		PlaneCounter units = Play.Get<PlaneCounter>("Digit_1"), total = Play.Get<PlaneCounter>("Digit_6");
		// Digit_1 is expected to show 2, Digit_6 to show 3, and the lives digit 3.
		Assert.Same(units.number_table[2], units.renderer.material.mainTexture);
		Assert.Same(total.number_table[3], total.renderer.material.mainTexture);
		PlaneCounter lives = Play.Get<PlaneCounter>("Lives_digit");
		Assert.Same(lives.number_table[3], lives.renderer.material.mainTexture);
		Assert.True(Play.Get<Renderer>("Key_icon").enabled);
		Assert.False(Play.Get<Renderer>("Big_ball_icon").enabled);
		// Heart 2 shows texture 2, the full one, while heart 3 shows texture 0 and is hidden.
		PlaneIcon[] hearts = Play.One<PlaneHealthBar>().heart_icons;
		Assert.Same(hearts[2].textures[2], hearts[2].renderer.material);
		Assert.Same(hearts[3].textures[0], hearts[3].renderer.material);
		Assert.False(hearts[3].renderer.enabled);

		// Half a point of damage switches heart 2 to texture 1.
		props.StartCoroutine(props.AddDamage(0.5f));
		Host.Frame();
		Assert.Same(hearts[2].textures[1], hearts[2].renderer.material);

		// With TKR_HEARTS set to 4, the new level is expected to show hearts 3 and 4 as well, with
		// heart 3 full.
		Play.Level(extra: () => PlayerPrefs.SetInt("TKR_HEARTS", 4));
		hearts = Play.One<PlaneHealthBar>().heart_icons;
		Assert.True(hearts[3].renderer.enabled);
		Assert.True(hearts[4].renderer.enabled);
		Assert.Same(hearts[3].textures[2], hearts[3].renderer.material);
	}

	[Fact]
	public void TimerShowsMinutesAndSecondsAndLifeBarPicksItsTexture()
	{
		Play.Scene(() =>
		{
			PlaneTimer timer = Scenes.Add<PlaneTimer>(Scenes.Obj("Timer", null, 0, 0, 0));
			GameObject[] digits = new GameObject[3];
			for (int d = 0; d < 3; d++)
			{
				digits[d] = Scenes.Obj("Timer_" + (d + 1), timer.transform, d, 0, 0);
				Scenes.Add<Renderer>(digits[d]);
				Scenes.Add<PlaneCounter>(digits[d]).number_table = Scenes.Texs(10);
			}
			timer.timer_digit_1 = digits[0]; timer.timer_digit_2 = digits[1]; timer.timer_digit_3 = digits[2];
			GameObject bar = Scenes.Obj("Life_bar", null, 0, 0, 0);
			Scenes.Add<Renderer>(bar);
			Scenes.Add<PlaneLifeBar>(bar).health_state = Scenes.Texs(11);
		});
		// One frame of 74.5 s, then one more frame: the three digits are expected to read 1:15 as
		// 1, 1 and 5.
		Host.Frame(74.5f);
		Host.Frame();
		int[] shown = Enumerable.Range(1, 3).Select(d => System.Array.IndexOf(Play.Get<PlaneCounter>("Timer_" + d).number_table, Play.Get<Renderer>("Timer_" + d).material.mainTexture)).ToArray();
		Assert.Equal(new[] { 1, 1, 5 }, shown);
		PlaneLifeBar bar = Play.Get<PlaneLifeBar>("Life_bar");
		// Index 2 is expected to select texture 4 of the 11.
		bar.SetIndex(2);
		Host.Frame();
		Assert.Same(bar.health_state[4], bar.renderer.material.mainTexture);
	}
}
