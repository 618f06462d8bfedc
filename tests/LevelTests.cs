// Enemies, level devices, zones, Tibul and cameras.
using UnityEngine;
using Xunit;

public class LevelTests
{
	static GameObject Hero { get { return Play.Find("Tikrator"); } }

	[Fact]
	public void SpawnerSendsAnEnemyThatDiesIntoAFriendAndCountsTheKill()
	{
		// Loads the default level with no extra objects, so the evil hedgehog clone comes from a
		// spawner the level already contains.
		Play.Level();
		Host.Run(0.2f);
		GameObject evil = Play.Find("Hedgehog_evil(Clone)");
		Assert.InRange(evil.transform.position.x, 26, 34);
		Assert.True(evil.animation.IsPlaying("Tangue@Walk"));
		// Five single-point hits are applied directly. The next 0.7 s must be enough for the evil
		// clone to be removed and replaced by an untouchable, non-chasing friend, counted as one
		// dead enemy.
		for (int hit = 0; hit < 5; hit++) evil.GetComponent<EnemyProperties>().AddDamage(1);
		Host.Run(0.7f);
		Assert.Null(Play.Find("Hedgehog_evil(Clone)"));
		GameObject friend = Play.Find("Hedgehog_friend(Clone)");
		Assert.True(friend.GetComponent<EnemyProperties>().IsUnTouchable());
		Assert.False(friend.GetComponent<EnemyController>().chase_enable);
		Assert.Equal(1, Play.One<GameChallenge>().GetDeadEnemis());
	}

	[Fact]
	public void EnemiesChaseInsideSearchRangeAndGoHomePastReturnRange()
	{
		// The chaser's spawner sits at x -5 with search 6, attack 2 and return-home 10. The
		// walker's spawner sits far off at x 50, with a return-home range of only 3.
		Play.Level(extra: () =>
		{
			GameObject chaser = Scenes.Enemy("Chaser", "Hedgehog");
			chaser.GetComponent<EnemyController>().chase_enable = true;
			chaser.GetComponent<EnemyController>().speed_move = 4;
			EnemyManager near = Scenes.Add<EnemyManager>(Scenes.Obj("Near_spawner", null, -5, 1.01f, 0));
			near.evilShape = near.friendShape = chaser;
			near.search_range = 6;
			near.attack_range = 2;
			near.return_home_range = 10;
			GameObject walker = Scenes.Enemy("Walker", "Hedgehog");
			walker.GetComponent<EnemyController>().auto_move = true;
			walker.GetComponent<EnemyController>().speed_move = 4;
			EnemyManager far = Scenes.Add<EnemyManager>(Scenes.Obj("Far_spawner", null, 50, 1.01f, 0));
			far.evilShape = far.friendShape = walker;
			far.return_home_range = 3;
		});
		Host.Run(0.9f);
		EnemyController chaser = Play.Get<EnemyController>("Chaser(Clone)");
		Assert.True(chaser.transform.position.x > -3);
		Assert.True(chaser.IsAttackTarget());
		// The chaser was built with speed 4, so reading 5 here means chasing raised its speed.
		Assert.Equal(5, chaser.speed_move);
		chaser.OnDrawGizmos();
		// Only the return-home range (radius 10) is expected as a pure green wire sphere. The
		// search range (radius 6) must not be drawn in that colour.
		Assert.Contains(Host.WireSpheres, s => s.color.g == 1 && s.color.r == 0 && s.radius == 10);
		Assert.DoesNotContain(Host.WireSpheres, s => s.color.g == 1 && s.color.r == 0 && s.radius == 6);
		Host.Run(3);
		// The band is the walker's spawn x 50 plus or minus 3.5: its return-home range of 3 with
		// half a unit of slack.
		Assert.InRange(Play.Find("Walker(Clone)").transform.position.x, 46.5f, 53.5f);
	}

	[Fact]
	public void InstructionBlocsSteerEnemies()
	{
		Play.Level(extra: () =>
		{
			// The runner starts at x 12 on its home point and moves left. It meets the jump bloc
			// at 10 before the go-back zone at 6 and the no-instruction bloc at 0.
			GameObject home = Scenes.Obj("Runner_home", null, 12, 1.01f, 0);
			GameObject runner = Scenes.Obj("Runner", null, 12, 1.01f, 0, "Hedgehog");
			Scenes.Add<CharacterController>(runner);
			Scenes.Box(runner, 1.4f, 1.4f, 4, true);
			Scenes.Add<Animation>(runner);
			GameObject sensor = Scenes.Obj("Sensor", runner.transform, 0.3f, 0, 0, "Enemis");
			Scenes.Box(sensor, 0.6f, 1, 4, true);
			EnemyController ctrl = Scenes.Add<EnemyController>(runner);
			ctrl.speed_move = 4;
			ctrl.SetHomePoint(home);
			Scenes.Add<EnemyProperties>(runner).action = EnemyAction.MOVE_LEFT;

			GameObject jump = Play.Zone("Jump_bloc", 10, ZoneType.HOME_POINT, "BlocInstruction");
			BlocInstruction bloc = Scenes.Add<BlocInstruction>(jump);
			bloc.instruction = Instruction.JUMP;
			bloc.overide_jump = true;
			bloc.changeInstructionTo = true;
			// With changeInstructionTo set and a trigger_count of 0, the first pass is expected to
			// turn the bloc's instruction into STOP, which is checked after 0.5 s.
			bloc.trigger_count = 0;
			bloc.change_to = InstructionChangeTo.STOP;
			Play.Zone("Back_bloc", 6, ZoneType.GO_BACK_ZONE, "BlocInstruction");
			GameObject none = Play.Zone("None_bloc", 0, ZoneType.HOME_POINT, "BlocInstruction");
			Scenes.Add<BlocInstruction>(none).instruction = Instruction.NONE;
		});
		Host.Run(0.5f);
		Assert.Equal(8, Play.Get<EnemyController>("Runner").jump_height);
		Assert.Equal(Instruction.STOP, Play.Get<BlocInstruction>("Jump_bloc").instruction);
		// A bloc whose instruction is NONE is expected to end up with a solid, non-trigger
		// collider.
		Assert.False(Play.Get<BoxCollider>("None_bloc").isTrigger);
		Host.Run(3);
		Assert.Equal(EnemyAction.STOP, Play.Get<EnemyProperties>("Runner").action);
		// After 3 s the runner has stopped within 1.5 units of the jump bloc at x 10.
		Assert.InRange(Play.Find("Runner").transform.position.x, 8.5f, 11.5f);
	}

	[Fact]
	public void ItemActionsSpinAndSwing()
	{
		Play.Scene(() =>
		{
			Scenes.Add<ItemPickup>(Scenes.Obj("Coin", null, 0, 0, 0)).type = ItemsType.COINS;
			Scenes.Add<ItemAction>(Play.Find("Coin")).movement = MovementType.ROTATION;
			Scenes.Add<ItemPickup>(Scenes.Obj("Heart", null, 0, 0, 0)).type = ItemsType.HEART;
			Scenes.Add<ItemAction>(Play.Find("Heart")).movement = MovementType.ROTATION;
			Scenes.Add<ItemAction>(Scenes.Obj("Swing_h", null, 10, 0, 0)).movement = MovementType.HORIZONTAL;
			Scenes.Add<ItemAction>(Scenes.Obj("Swing_v", null, 0, 10, 0)).movement = MovementType.VERTICAL;
		});
		// Both start values lie outside any reachable x, so the first sampled frame sets both
		// bounds.
		float min = 99, max = -99;
		for (int i = 0; i < 400; i++)
		{
			Host.Frame();
			float x = Play.Find("Swing_h").transform.position.x;
			min = Mathf.Min(min, x);
			max = Mathf.Max(max, x);
		}
		// The coin keeps facing forward while its right axis tilts up, so it spins about z. The
		// heart keeps its up axis while its forward axis swings sideways, so it spins about y.
		Play.Near(Vector3.forward, Play.Find("Coin").transform.forward);
		Assert.True(Play.Find("Coin").transform.right.y > 0.1f);
		Play.Near(Vector3.up, Play.Find("Heart").transform.up);
		Assert.True(Mathf.Abs(Play.Find("Heart").transform.forward.x) > 0.1f);
		// The horizontal swinger placed at x 10 is expected to range from its start to about 5
		// units right of it. The vertical one stays within 5 units above its start y of 10.
		Assert.InRange(min, 9.99f, 10.5f);
		Assert.InRange(max, 14.5f, 15.01f);
		Assert.InRange(Play.Find("Swing_v").transform.position.y, 10, 15);
	}

	[Fact]
	public void FallingShakingAndPushedPlatformsComeBack()
	{
		Play.Level(extra: () =>
		{
			GameObject fall = Scenes.Obj("Fall", null, 50, 10, 0);
			Scenes.Add<Renderer>(fall);
			Scenes.Add<Rigidbody>(fall).isKinematic = true;
			Scenes.Add<ItemAction>(fall).movement = MovementType.FALL;
			Scenes.Add<ItemAction>(Scenes.Obj("Shake", null, 50, 20, 0)).movement = MovementType.SHAKE;
			Play.Platform("Drop", 4, MovementType.PUSH).height_fall = 3;
		});
		// The falling platform is started by calling DoMovement directly, without the hero.
		Play.Get<ItemAction>("Fall").DoMovement();
		Host.Run(0.3f);
		Assert.True(Play.Find("Fall").transform.position.y < 9.5f);
		Assert.True(Play.Find("Shake").transform.position != new Vector3(50, 20, 0));
		// Walking onto the PUSH platform starts its drop. The loop records its lowest y over 180
		// frames, by which time the falling platform must be back at y 10 and kinematic again.
		Play.Walk(1, 0.5f);
		float lowest = 9;
		for (int i = 0; i < 180; i++) { Host.Frame(); lowest = Mathf.Min(lowest, Play.Find("Drop").transform.position.y); }
		Assert.Equal(10, Play.Find("Fall").transform.position.y);
		Assert.True(Play.Get<Rigidbody>("Fall").isKinematic);
		Assert.True(lowest < 0);
		Host.Run(4);
		// Four more seconds let the dropped platform settle back within 0.6 of (40, 1.5, 0).
		Play.Near(new Vector3(40, 1.5f, 0), Play.Find("Drop").transform.position, 0.6f);
	}

	[Fact]
	public void MovableBlockIsFreeOnlyWhileTheHeroTouchesIt()
	{
		Play.Level(extra: () =>
		{
			GameObject crate = Scenes.Obj("Crate", null, -3, 1, 0);
			Scenes.Box(crate, 1, 2, 2, false);
			Scenes.Box(crate, 2.4f, 2, 2, true);
			Scenes.Add<Rigidbody>(crate);
			Scenes.Add<ItemAction>(crate).movement = MovementType.MOVEABLE;
		});
		Host.Run(0.1f);
		// Masking with FreezePosition compares only the three position bits, so any rotation
		// constraints on the crate do not affect these checks.
		Assert.Equal(RigidbodyConstraints.FreezePosition, Play.Get<Rigidbody>("Crate").constraints & RigidbodyConstraints.FreezePosition);
		Play.Walk(1, 0.3f);
		Host.Frame();
		// While the hero touches the wider trigger box, only Z stays frozen, which leaves the
		// crate free in the X-Y plane. Once the hero walks away, all three position axes are
		// frozen again.
		Assert.Equal(RigidbodyConstraints.FreezePositionZ, Play.Get<Rigidbody>("Crate").constraints & RigidbodyConstraints.FreezePosition);
		Play.Walk(-1, 0.5f);
		Host.Frame();
		Assert.Equal(RigidbodyConstraints.FreezePosition, Play.Get<Rigidbody>("Crate").constraints & RigidbodyConstraints.FreezePosition);
	}

	/// <summary>
	/// Builds a door at x -3 with a trigger box, a Lock child that starts at world (-3, 2, 0), a
	/// Fence child and a 0.2 s opening sound.
	/// </summary>
	static void Door()
	{
		GameObject door = Scenes.Obj("Door", null, -3, 1, 0);
		Scenes.Box(door, 1, 4, 4, true);
		Scenes.Obj("Lock", door.transform, 0, 1, 0);
		Scenes.Obj("Fence", door.transform, 0, 0, 0);
		Scenes.Add<UnlockDoor>(door).sound_open = new AudioClip("open", 0.2f);
	}

	[Fact]
	public void DoorOpensOnlyForTheHeroWithTheKey()
	{
		Play.Level(extra: Door);
		Play.Walk(1, 0.25f);
		Host.Run(0.3f);
		// Touching the door without a key is expected to move the lock from its start but not
		// remove it.
		Assert.True(Play.Find("Lock").transform.position != new Vector3(-3, 2, 0));
		Play.Hero.AddKeys();
		Host.Run(1);
		Assert.Null(Play.Find("Lock"));
		Host.Run(5);
		// With the key, the lock is destroyed within a second. Five seconds later the fence has
		// sunk to y -6, 7 units below its start at y 1.
		Assert.Equal(-6, Play.Find("Fence").transform.position.y, 2);
	}

	[Fact]
	public void PushButtonPressesDownAndMovesItsTargetUntilLeft()
	{
		Play.Level(extra: () =>
		{
			GameObject pad = Scenes.Obj("Switch", null, -3, 0.5f, 0);
			Scenes.Box(pad, 2, 1, 4, true);
			Scenes.Add<AudioSource>(pad);
			Scenes.Add<AudioPlayer>(pad);
			// The pad sits at y 0.5, so the button starts at world y 0.8 and the destination point
			// is at world (-3, 10.5, 0).
			Scenes.Obj("Bouton", pad.transform, 0, 0.3f, 0);
			Scenes.Obj("Destination_point", pad.transform, 0, 10, 0);
			Scenes.Add<PushButtonGame>(pad).target = Scenes.Obj("Gate", null, -8, 5, 0);
		});
		Play.Walk(1, 0.3f);
		Host.Run(4);
		// Standing on the pad pushes the button one unit down (0.8 to -0.2) and moves the gate
		// from (-8, 5, 0) to the destination point. Leaving the pad restores both.
		Assert.Equal(-0.2f, Play.Find("Bouton").transform.position.y, 2);
		Play.Near(new Vector3(-3, 10.5f, 0), Play.Find("Gate").transform.position);
		Play.Walk(-1, 0.5f);
		Host.Run(4);
		Assert.Equal(0.8f, Play.Find("Bouton").transform.position.y, 2);
		Play.Near(new Vector3(-8, 5, 0), Play.Find("Gate").transform.position);
	}

	[Fact]
	public void DeadWallRisesAfterTheActionPointAndTakesALife()
	{
		Play.Level(extra: () =>
		{
			Play.Zone("Action_point", -2, ZoneType.ACTION_POINT);
			GameObject wall = Scenes.Obj("Lava_wall", null, 10, -4, 0);
			Scenes.Box(wall, 40, 2, 4, true);
			Scenes.Add<DeadWall>(wall);
			Scenes.Obj("Sky", null, 0, 0, 100, "Background_sky");
		});
		Play.Walk(1, 0.35f);
		CameraGameScreen screens = Play.One<CameraGameScreen>();
		// Crossing the action point switches the screen camera's sound to the second clip in its
		// list.
		Assert.Same(screens.sound_list[1], screens.GetComponent<AudioSource>().clip);
		Host.Run(1.2f);
		DeadWall wall = Play.One<DeadWall>();
		Assert.True(wall.IsInAction());
		Assert.True(wall.transform.position.y > -3);
		// While the wall is active, the sky is expected at z 4070 instead of its placed z of 100.
		Assert.Equal(4070, Play.Find("Sky").transform.position.z, 1);
		// Frames advance until the hero loses one of three lives, or for 240 frames at most. One
		// frame after the loss, the wall and the sky are back at their start positions.
		for (int i = 0; i < 240 && Play.Hero.lives == 3; i++) Host.Frame();
		Assert.Equal(2, Play.Hero.lives);
		Host.Frame();
		Assert.Equal(-4, wall.transform.position.y);
		Assert.Equal(100, Play.Find("Sky").transform.position.z);

		Play.Walk(1, 2.2f);
		float stopped = wall.transform.position.y;
		// After the hero has moved on, calling DoAction again must leave the wall where it is.
		wall.DoAction();
		Host.Run(0.5f);
		Assert.Equal(stopped, wall.transform.position.y);
	}

	[Fact]
	public void CheckPointSavesTheRespawnPointAndTurnsItsFlag()
	{
		Play.Level(extra: () =>
		{
			GameObject check = Play.Zone("Check", -4, ZoneType.CHECK_POINT);
			// The flag starts rotated 90° about z, lying sideways. Passing the checkpoint is
			// expected to turn it upright.
			Scenes.Obj("Flag", check.transform, 0, 2, 0).transform.rotation = Quaternion.Euler(0, 0, 90);
		});
		Play.Walk(1, 0.8f);
		Host.Run(1.5f);
		Play.Near(Vector3.up, Play.Find("Flag").transform.up);
		TikratorProperties props = Play.Hero;
		// Losing a life must respawn the hero at the checkpoint, within 0.05 of (-4, 1, 0).
		props.StartCoroutine(props.RemoveLive());
		Host.Run(0.5f);
		Play.Near(new Vector3(-4, 1, 0), Hero.transform.position, 0.05f);
	}

	[Fact]
	public void SolidZonesBlockAndNoReturnClosesBehindTheHero()
	{
		Play.Level(extra: () =>
		{
			Play.Zone("No_return", 3, ZoneType.NO_RETURN);
			Play.Zone("Go_back", 6, ZoneType.GO_BACK_ZONE);
			Play.Zone("Off", 20, ZoneType.NONE);
		});
		// A zone of type NONE is expected to be gone as soon as the level is set up.
		Assert.Null(Play.Find("Off"));
		// Each walk lasts one second. The final positions near x 5 and x 4 show where the added
		// zones stop the hero in each direction.
		Play.Walk(-1, 1);
		Assert.InRange(Hero.transform.position.x, 4.9f, 5.1f);
		Play.Walk(1, 1);
		Assert.InRange(Hero.transform.position.x, 3.9f, 4.1f);
	}

	[Fact]
	public void TibulePointBringsTibulWithTheTutorialUntilTheHeroLeaves()
	{
		// Uses the default level, whose Tibul and Tuto_text objects come with the scene.
		Play.Level();
		Play.Walk(1, 0.2f);
		Host.Run(1.6f);
		Play.Near(new Vector3(-6, 1, 0), Play.Find("Tibul").transform.position);
		Assert.True(Play.One<TibulController>().IsReady());
		PlaneIcon text = Play.Get<PlaneIcon>("Tuto_text");
		// The tutorial is expected to show its second texture while Tibul waits near (-6, 1, 0).
		Assert.Same(text.textures[1], text.renderer.material);
		Play.Walk(1, 0.3f);
		Host.Run(1.6f);
		// Once the hero walks on, Tibul leaves for (10, 4, 0) and the tutorial text is destroyed.
		Play.Near(new Vector3(10, 4, 0), Play.Find("Tibul").transform.position);
		Assert.Null(Play.Find("Tuto_text"));
	}

	[Fact]
	public void CamerasFollowLetterboxSwitchScreensAndFade()
	{
		Play.Level(extra: () =>
		{
			CameraFadeInOut fade = Scenes.Add<CameraFadeInOut>(Scenes.Obj("Fader", null, 0, 0, 0));
			fade.blackScreen = new Texture2D(4, 4);
		});
		Host.Run(1);
		// One second in, the fade is expected to be about halfway, with GUI alpha near 0.5.
		Assert.InRange(GUI.color.a, 0.45f, 0.55f);
		Play.Near(new Vector3(0, 3, 15), Play.Find("Game_camera").transform.position, 0.1f);

		CameraScrolling scrolling = Play.One<CameraScrolling>();
		// The expected rects match a 16:9 target. On 1280×1024 (ratio 1.25) the height is 1.25 /
		// 1.778 ≈ 0.703, with (1 − 0.703) / 2 ≈ 0.148 as the bottom margin. On 2560×1080 (ratio
		// 2.37) the width is 1.778 / 2.37 ≈ 0.75.
		Host.SetScreen(1280, 1024);
		Host.Frame();
		Assert.Equal(0.703f, scrolling.camera.rect.height, 3);
		Assert.Equal(0.148f, scrolling.camera.rect.y, 3);
		Host.SetScreen(2560, 1080);
		Host.Frame();
		Assert.Equal(0.75f, scrolling.camera.rect.width, 3);

		CameraGameScreen screens = Play.One<CameraGameScreen>();
		// Index 2 is expected to show the pause screen. Index -1 parks the screen camera at (0,
		// 500, 0) and leaves the fade fully transparent.
		screens.SetIndex(2);
		Host.Run(1);
		Assert.True(Play.Get<ScreenStandard>("Pause_screen").IsShowing());
		screens.SetIndex(-1);
		Host.Run(1);
		Assert.Equal(new Vector3(0, 500, 0), screens.screen_camera.transform.position);
		Assert.InRange(GUI.color.a, -0.05f, 0.01f);
		CameraFadeInOut fader = Play.One<CameraFadeInOut>();
		// FadeOut must draw the black screen texture given at setup.
		fader.FadeOut();
		Host.Run(1);
		Assert.Contains(fader.blackScreen, Host.Drawn);
	}
}
