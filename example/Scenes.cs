// The engine player's part: the game's scenes made from its own components, with blank
// placeholder art (plain materials and textures, silent clips, empty animation clips that carry
// only the events the scripts wait for). The example plays them; the tests load them too.
using System;
using UnityEngine;

/// <summary>
/// Helpers that build objects as Host expects, then the scene makers. Host runs a maker when its
/// scene loads and wakes the new scripts only after the maker returns, so a maker can set fields in
/// any order before any Awake runs.
/// </summary>
public static class Scenes
{
	// ----- making objects
	public static GameObject Obj(string name, Transform parent, float x, float y, float z, string tag = "Untagged")
	{
		// Position is local: with a parent, x, y and z are offsets from it; with a null parent
		// they are world coordinates, as for every scene root here.
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	public static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger)
	{
		BoxCollider box = Add<BoxCollider>(go);
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Host.Prefab takes the object out of Host's list. Components added to it afterwards, as Enemy
	/// and Hero do, are therefore not woken or sent frame messages; the object serves only as a
	/// template to copy.
	/// </summary>
	public static GameObject Prefab(string name, string tag = "Untagged") { return Host.Prefab(Obj(name, null, 0, 0, 0, tag)); }

	public static Material[] Mats(int count)
	{
		Material[] mats = new Material[count];
		// Each material gets its own blank 256 by 128 texture and is named by its index: a count
		// of 2 gives placeholder_0 and placeholder_1.
		for (int i = 0; i < count; i++) mats[i] = new Material(new Texture2D(256, 128)) { name = "placeholder_" + i };
		return mats;
	}

	public static Texture[] Texs(int count)
	{
		Texture[] texs = new Texture[count];
		// Level gives each counter ten of these, so indexes 0 to 9 exist, named digit_0 to
		// digit_9.
		for (int i = 0; i < count; i++) texs[i] = new Texture2D(64, 64) { name = "digit_" + i };
		return texs;
	}

	public static AudioClip[] Sounds(int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = new AudioClip("silence_" + i, 0.2f);
		return clips;
	}

	/// <summary>Empty clips of one second, played once.</summary>
	public static Animation Clips(GameObject go, params string[] names)
	{
		// Reuses the object's Animation if there is one, so a second call adds clips to the same
		// component.
		Animation anim = go.GetComponent<Animation>() ?? Add<Animation>(go);
		// Each clip lasts 1 s in the Default wrap mode, which Animation.Advance stops and rewinds
		// at the end. An event placed later than 1 s would never fire, and adding a clip under an
		// existing name replaces the earlier state.
		foreach (string name in names) anim.AddClip(new AnimationClip(name, 1), name);
		return anim;
	}

	public static void Event(GameObject go, string clip, float time, string function, int int_value = 0, float float_value = 0)
	{
		// The clip must already be on the object through Clips. The Animation indexer gives null
		// for an unknown name, and this line then throws. Host hands int_value or float_value to
		// the called method when its one parameter is an int or a float.
		go.animation[clip].clip.AddEvent(new AnimationEvent { time = time, functionName = function, intParameter = int_value, floatParameter = float_value });
	}

	public static PlaneIcon Icon(string name, Transform parent, float x, float y, int textures = 2)
	{
		GameObject go = Obj(name, parent, x, y, 0);
		Add<Renderer>(go);
		PlaneIcon icon = Add<PlaneIcon>(go);
		icon.auto_scale = false;
		// Icons get blank materials, two unless the caller asks for more, as Story_cell with 3,
		// the hearts with 3 or Tuto_screen with 12.
		icon.textures = Mats(textures);
		return icon;
	}

	public static PlaneButton Button(string name, Transform parent, float x, float y, PlaneButtonType type, TargetScreen target = TargetScreen.NONE)
	{
		GameObject go = Obj(name, parent, x, y, 0);
		Add<Renderer>(go);
		// Every button gets a 1 by 1 by 0.2 trigger box and two blank materials. The target stays
		// NONE for the scene-switching buttons and for the other types.
		Box(go, 1, 1, 0.2f, true);
		PlaneButton button = Add<PlaneButton>(go);
		button.type = type;
		button.screen_target = target;
		button.textures = Mats(2);
		return button;
	}

	/// <summary>A menu screen, kept to the side of the camera until the ScreenManager shows it.</summary>
	public static ScreenStandard MenuScreen(string name, ScreenType type, float x, float y, string tag = "ScreenStandard")
	{
		// Every menu screen sits at z = -10, 10 units in front of Menu_camera, which faces -z with
		// a far plane of 20. The x and y values keep the screens apart, as Start_screen at (30, 0)
		// and World_screen at (90, 0).
		ScreenStandard screen = Add<ScreenStandard>(Obj(name, null, x, y, -10, tag));
		screen.type = type;
		return screen;
	}

	/// <summary>Where an object stands on the screen, seen through the main camera.</summary>
	public static Vector3 Point(GameObject target)
	{
		// Viewport coordinates run from 0 to 1 and are scaled to the screen size, with z dropped:
		// (0.5, 0.5) gives (512, 384, 0) on the default 1024 by 768 screen. Camera.main is the
		// camera tagged MainCamera, which is Menu_camera in the menu and Screen_camera in a level.
		Vector3 view = Camera.main.WorldToViewportPoint(target.transform.position);
		return new Vector3(view.x * UnityEngine.Screen.width, view.y * UnityEngine.Screen.height, 0);
	}

	/// <summary>What a click on an object does: the mouse goes down over it for a frame, then up.</summary>
	public static void Click(GameObject target)
	{
		// Host.Mouse marks the press for the next frame, so GetMouseButtonDown is true in the
		// first Frame only. The release follows one frame later, so a click takes two frames, or
		// 1/30 s.
		Vector3 point = Point(target);
		Host.Mouse(point, true);
		Host.Frame();
		Host.Mouse(point, false);
		Host.Frame();
	}

	// ----- the scenes
	public static void Register()
	{
		// The order sets the build index that Host stores in Application.loadedLevel and sends to
		// OnLevelWasLoaded: Main_menu 0, Loading_scene 1, TK_M1_Lvl1 2, TK_M1_Lvl2 3. Both levels
		// use the same maker, so they are built alike.
		Host.AddScene("Main_menu", MainMenu);
		Host.AddScene("Loading_scene", () => Add<GameSceneLoader>(Obj("GameSceneLoader", null, 0, 0, 0)));
		Host.AddScene("TK_M1_Lvl1", Level);
		Host.AddScene("TK_M1_Lvl2", Level);
	}

	public static void MainMenu()
	{
		GameObject cam = Obj("Menu_camera", null, 0, 0, 0, "MainCamera");
		// Euler (0, 180, 0) turns the camera to face -z, toward the screens at z = -10, and makes
		// world +x appear on the left of the screen.
		cam.transform.rotation = Quaternion.Euler(0, 180, 0);
		Add<Camera>(cam).farClipPlane = 20;
		GameObject manager = Obj("GameManager", null, 0, 0, 0);
		Add<GameManager>(manager);
		Add<FullGameUnlocker>(manager);
		Add<ScreenManager>(Obj("ScreenManager", null, 0, 0, 0));

		// The intro screen has type NONE and stands at (0, 30). Its Skip_button has type NONE and
		// is held by ScreenIntro as a plain object.
		ScreenStandard intro = MenuScreen("Intro_screen", ScreenType.NONE, 0, 30);
		ScreenIntro story = Add<ScreenIntro>(intro.gameObject);
		story.story_cell = Icon("Story_cell", intro.transform, 0, 1, 3);
		story.button = Button("Skip_button", intro.transform, 0, -3, PlaneButtonType.NONE).gameObject;

		ScreenStandard start = MenuScreen("Start_screen", ScreenType.START, 30, 0);
		Add<ScreenOptions>(start.gameObject);
		Icon("Titre_icon", start.transform, 0, 3);
		Icon("Version_icon", start.transform, 4, 3);
		Button("Play_button", start.transform, 0, 0, PlaneButtonType.SWITCH_SCREEN, TargetScreen.WORLD_O);
		Button("Credit_button", start.transform, -4, -3, PlaneButtonType.SWITCH_SCREEN, TargetScreen.CREDIT);
		Button("Payement_button", start.transform, 4, -3, PlaneButtonType.SWITCH_SCREEN, TargetScreen.PAYBACK);
		Button("FR_button", start.transform, -4, 3, PlaneButtonType.LANGUAGE);
		Button("EN_button", start.transform, -2, 3, PlaneButtonType.LANGUAGE);
		Button("Sound_button", start.transform, -4, 0, PlaneButtonType.SOUND);
		Button("Quit_button", start.transform, 4, 0, PlaneButtonType.QUIT);

		ScreenStandard credit = MenuScreen("Credit_screen", ScreenType.CREDIT, 60, 0);
		Icon("Credits_plane", credit.transform, 0, 0);
		Add<ScreenCredits>(credit.gameObject);

		ScreenStandard worlds = MenuScreen("World_screen", ScreenType.WORLD_0, 90, 0);
		Icon("Titre_icon", worlds.transform, 0, 3);
		for (int w = 1; w <= 3; w++)
		{
			// For w = 1 to 3 the world buttons sit at x -3, 0 and 3. Each button's target and its
			// level screen's type are cast from the same number 3 + w, giving 4 to 6. The level
			// screens stand at x 120, 150 and 180.
			Add<GameWorld>(Button("M" + w + "_button", worlds.transform, (w - 2) * 3, 0, PlaneButtonType.SWITCH_SCREEN, (TargetScreen)(3 + w)).gameObject);
			ScreenStandard levels = MenuScreen("M" + w + "_screen", (ScreenType)(3 + w), 90 + 30 * w, 0);
			Icon("Titre_icon", levels.transform, 0, 3);
			for (int l = 1; l <= 5; l++)
			{
				// Each world has five level buttons at x -4, -2, 0, 2 and 4. Each switches scenes
				// and carries a GameLevel with three star icons 0.4 apart, placed below the
				// button.
				PlaneButton level = Button("Lvl" + l + "_button", levels.transform, (l - 3) * 2, 0, PlaneButtonType.SWITCH_SCENE);
				GameLevel game_level = Add<GameLevel>(level.gameObject);
				game_level.stars_icon = new PlaneIcon[3];
				for (int s = 0; s < 3; s++) game_level.stars_icon[s] = Icon("Star_" + s, level.transform, (s - 1) * 0.4f, -1);
			}
		}

		Icon("Panneau_icon", MenuScreen("Story_screen", ScreenType.STORY, 0, 60).transform, 0, 0);

		ScreenStandard payback = MenuScreen("Paiement_screen", ScreenType.PAYBACK, 30, 30);
		Icon("Paiement_icon", payback.transform, 0, 3);
		Button("Buy_button", payback.transform, -2, 0, PlaneButtonType.PAIEMENT);
		Button("Restore_button", payback.transform, 2, 0, PlaneButtonType.PAIEMENT);
		Add<ScreenPaiement>(payback.gameObject);

		ScreenStandard finish = MenuScreen("Finish_screen", ScreenType.FINISH, 60, 30);
		Icon("Finish_icon", finish.transform, 0, 2);
		Button("Finish_button", finish.transform, 0, -2, PlaneButtonType.SWITCH_SCREEN, TargetScreen.START);
		Add<ScreenFinish>(finish.gameObject);
	}

	public static GameObject Hero(GameObject start_point)
	{
		// The hero stands at y = 1 on ground whose top is at y = 0, so the Feet box, 1 below the
		// hero, lies on the ground surface.
		GameObject hero = Obj("Tikrator", null, 0, 1, 0, "Tikrator");
		Add<CharacterController>(hero);
		// The Rigidbody and the CharacterController make Host count the hero, and through its
		// parents the Feet child, as moving. Trigger events need a moving object on one side of
		// each pair.
		Add<Rigidbody>(hero).isKinematic = true;
		Add<AudioSource>(hero);
		Add<AudioPlayer>(hero);
		Clips(hero, "TKR@Fire", "TKR@Run", "TKR@Jump", "TKR@Dead", "TKR@Grimper", "TKR@Static", "TKR@Push");
		// DoFire is sent 0.1 s into TKR@Fire and ReSpawn 0.5 s into TKR@Dead, both through
		// SendMessage to the hero's scripts.
		Event(hero, "TKR@Fire", 0.1f, "DoFire");
		Event(hero, "TKR@Dead", 0.5f, "ReSpawn");
		Transform bone = hero.transform;
		// Each name becomes a child of the one before it, making a chain from GlobalMove01 down to
		// bn_l_mid_a01. Only bn_neck01 is raised, by 0.5, and both thighs hang from bn_hip01.
		foreach (string name in "GlobalMove01/Joints01/bn_hip01/bn_neck01/bn_l_arm01/bn_l_elbow01/bn_l_wrist01/bn_l_hand01/bn_l_mid_a01".Split('/'))
		{
			bone = Obj(name, bone, 0, name == "bn_neck01" ? 0.5f : 0, 0).transform;
			if (name == "bn_hip01")
			{
				Obj("bn_l_thigh01", bone, 0, 0, 0);
				Obj("bn_r_thigh01", bone, 0, 0, 0);
			}
		}
		GameObject feet = Obj("Feet", hero.transform, 0, -1, 0);
		Box(feet, 0.6f, 0.2f, 0.6f, true);
		Add<TikratorFeetController>(feet);
		Add<CameraTarget>(hero).distanceModifier = -1;

		TikratorProperties props = Add<TikratorProperties>(hero);
		props.start_point = start_point;
		props.sound_list = Sounds(7);
		props.canon_ball = Prefab("Canon_ball");

		GameObject ball = Prefab("Normal_ball", "Weapon_hero");
		// The ball prefab, tagged Weapon_hero, has a trigger sphere and a kinematic Rigidbody, so
		// Host treats it as moving for trigger events.
		Add<SphereCollider>(ball).isTrigger = true;
		Add<Rigidbody>(ball).isKinematic = true;
		Add<Renderer>(ball);
		Add<Weapon_hero>(ball).Smoke_impact = Prefab("Smoke_impact");
		TikratorControllerFinal ctrl = Add<TikratorControllerFinal>(hero);
		ctrl.jump_smoke = Prefab("Jump_smoke");
		ctrl.fire = new FireParameter { normal_ball = ball };
		// gui_move starts empty; Level fills in its cross pad and its jump and fire buttons after
		// Hero returns.
		ctrl.gui_move = new GuiControls();
		return hero;
	}

	/// <summary>An in-game screen shown by CameraGameScreen, far from the level.</summary>
	static GameObject GameScreen(string name, ScreenType type, float x)
	{
		// The screen is placed at y = 500, like Screen_rig, at the given x. It is Untagged, unlike
		// the menu screens, which are tagged ScreenStandard.
		return MenuScreen(name, type, x, 500, "Untagged").gameObject;
	}

	public static GameObject Enemy(string name, string tag)
	{
		GameObject enemy = Prefab(name, tag);
		Add<CharacterController>(enemy);
		// The tag picks the enemy's type: Spider gives SPIDER, Bird gives BIRD, and any other tag
		// gives HEDGEHOG, as with the Hedgehog tag both spawner shapes use.
		Box(enemy, 1.4f, 1.4f, 4, true);
		Clips(enemy, "Tangue@Walk", "Tangue@Run", "Tangue@Static", "Tangue@Attack");
		Add<EnemyController>(enemy);
		Add<EnemyProperties>(enemy).type = tag == "Spider" ? EnemyType.SPIDER : tag == "Bird" ? EnemyType.BIRD : EnemyType.HEDGEHOG;
		return enemy;
	}

	/// <summary>
	/// A level of the first world: the hero running toward -x (right on screen) over three coins
	/// to the end zone, an enemy spawner kept between two walls behind it, Tibul, the cameras with
	/// their end, dead and pause screens, the on-screen controls and the HUD.
	/// </summary>
	public static void Level()
	{
		GameObject start = Obj("Start_point", null, 0, 1.01f, 0);
		// The ground box is 120 wide and 1 high around (0, -0.5), so it spans x -60 to 60 with its
		// top at y = 0.
		Box(Obj("Ground", null, 0, -0.5f, 0, "Ground"), 120, 1, 4, false);
		GameObject hero = Hero(start);

		GameObject game_cam = Obj("Game_camera", null, 0, 3, 15, "Game_camera");
		game_cam.transform.rotation = Quaternion.Euler(0, 180, 0);
		Add<Camera>(game_cam);
		// Only CameraScrolling is given the hero. CameraSmoothFollow2D has no target, so its
		// LateUpdate leaves the camera where it is.
		Add<CameraScrolling>(game_cam).target = hero;
		Add<CameraSmoothFollow2D>(game_cam);

		// The rig stands 500 above the level, with Screen_camera, the one tagged MainCamera, as
		// its child. The HUD, controls and in-game screens are built around it.
		GameObject rig = Obj("Screen_rig", null, 0, 500, 0);
		Add<AudioSource>(rig);
		Add<AudioPlayer>(rig);
		CameraGameScreen screens = Add<CameraGameScreen>(rig);
		screens.sound_list = Sounds(4);
		GameObject ui = Obj("Screen_camera", rig.transform, 0, 0, 0, "MainCamera");
		ui.transform.rotation = Quaternion.Euler(0, 180, 0);
		Camera ui_cam = Add<Camera>(ui);
		ui_cam.farClipPlane = 20;
		screens.screen_camera = ui_cam;

		GameObject controls = Obj("Controls", ui.transform, 0, 0, 10);
		PlaneCrossPad pad = Add<PlaneCrossPad>(Obj("Cross_pad", controls.transform, 5, -3, 0));
		pad.UP = Button("Up_button", pad.transform, 0, 1, PlaneButtonType.UP).gameObject;
		pad.DOWN = Button("Down_button", pad.transform, 0, -1, PlaneButtonType.DOWN).gameObject;
		pad.LEFT = Button("Left_button", pad.transform, 1, 0, PlaneButtonType.LEFT).gameObject;
		pad.RIGHT = Button("Right_button", pad.transform, -1, 0, PlaneButtonType.RIGHT).gameObject;
		// The GuiControls that Hero created is filled here. Pause_button is only placed; no field
		// holds it.
		TikratorControllerFinal ctrl = hero.GetComponent<TikratorControllerFinal>();
		ctrl.gui_move.crossPad = pad;
		ctrl.gui_move.buttonJump = Button("Jump_button", controls.transform, -5, -3, PlaneButtonType.JUMP);
		ctrl.gui_move.buttonFire = Button("Fire_button", controls.transform, -3, -3, PlaneButtonType.FIRE);
		Button("Pause_button", controls.transform, -5, 3, PlaneButtonType.PAUSE);

		GameObject hud = Obj("HUD", ui.transform, 0, 4, 10);
		PlaneCoinsManager coins = Add<PlaneCoinsManager>(Obj("Coins_counter", hud.transform, 0, 0, 0));
		coins.type = TypeOfCounter.COINS;
		GameObject[] digits = new GameObject[6];
		for (int d = 0; d < 6; d++)
		{
			digits[d] = Obj("Digit_" + (d + 1), coins.transform, d * 0.3f, 0, 0);
			Add<Renderer>(digits[d]);
			Add<PlaneCounter>(digits[d]).number_table = Texs(10);
		}
		// digits[0] becomes coin_digit_1 and digits[5] becomes coin_digit_6, so the digits stand
		// 0.3 apart in that order.
		coins.coin_digit_1 = digits[0]; coins.coin_digit_2 = digits[1]; coins.coin_digit_3 = digits[2];
		coins.coin_digit_4 = digits[3]; coins.coin_digit_5 = digits[4]; coins.coin_digit_6 = digits[5];
		PlaneLifeManager lives = Add<PlaneLifeManager>(Obj("Lives", hud.transform, -3, 0, 0));
		lives.lives = Obj("Lives_digit", lives.transform, 0, 0, 0);
		Add<Renderer>(lives.lives);
		Add<PlaneCounter>(lives.lives).number_table = Texs(10);
		lives.keys = Icon("Key_icon", lives.transform, 0.5f, 0).gameObject;
		lives.big_ball = Icon("Big_ball_icon", lives.transform, 1, 0).gameObject;
		lives.rafale_ball = Icon("Rafale_icon", lives.transform, 1.5f, 0).gameObject;
		PlaneHealthBar health = Add<PlaneHealthBar>(Obj("Health_bar", hud.transform, 3, 0, 0));
		health.heart_icons = new PlaneIcon[5];
		for (int h = 0; h < 5; h++) health.heart_icons[h] = Icon("Heart_" + h, health.transform, h * 0.4f, 0, 3);

		GameObject end = GameScreen("End_screen", ScreenType.END_LEVEL, -30);
		Add<PlaneTimer>(Obj("Timer", end.transform, 0, 3, 0));
		// Both buttons switch scenes without a target. Program clicks Continu_button after the
		// hero reaches End_zone.
		Button("Continu_button", end.transform, -2, -2, PlaneButtonType.SWITCH_SCENE);
		Button("Menu_button", end.transform, 2, -2, PlaneButtonType.SWITCH_SCENE);
		for (int s = 1; s <= 3; s++) Icon("Stars_" + s + "_icon", end.transform, (s - 2) * 1.5f, 1);
		Obj("Tibule_point", end.transform, 4, 0, 0);
		GameObject dead = GameScreen("Dead_screen", ScreenType.DEAD, 30);
		Button("Restart_button", dead.transform, -2, 0, PlaneButtonType.RESTART);
		Button("Menu_button", dead.transform, 2, 0, PlaneButtonType.SWITCH_SCENE);
		GameObject pause = GameScreen("Pause_screen", ScreenType.PAUSE, 60);
		Button("Resume_button", pause.transform, -2, 0, PlaneButtonType.PAUSE);
		Button("Restart_button", pause.transform, 2, 0, PlaneButtonType.RESTART);
		// CameraGameScreen gets the in-game screens in this order: end, dead, pause.
		screens.screens = new GameObject[] { end, dead, pause };

		// Program looks for this component to tell that a level, not the menu, is loaded.
		Add<GameChallenge>(Obj("GameChallenge", null, 0, 0, 0));

		GameObject coin_fx = Prefab("Coin_fx");
		for (int c = 0; c < 3; c++)
		{
			// The coins at x -4, -7 and -10 lie between the start at 0 and End_zone at -16, so a
			// run toward -x takes all three before the end. The coins have no Rigidbody; the
			// hero's CharacterController makes each pair count as moving.
			GameObject coin = Obj("Coin_" + c, null, -4 - 3 * c, 1, 0, "Item");
			Add<SphereCollider>(coin).isTrigger = true;
			Add<Renderer>(coin);
			ItemPickup pickup = Add<ItemPickup>(coin);
			pickup.type = ItemsType.COINS;
			pickup.FX = coin_fx.transform;
			pickup.sound_item_pickup = new AudioClip("coin", 0.2f);
			Add<ItemAction>(coin).movement = MovementType.ROTATION;
		}

		// Solid walls at x 26 and 34 enclose the spawner at x 30, on the side of the start away
		// from the coins and the end zone.
		Box(Obj("Wall_left", null, 26, 1, 0, "Wall"), 1, 2, 4, false);
		Box(Obj("Wall_right", null, 34, 1, 0, "Wall"), 1, 2, 4, false);
		EnemyManager spawner = Add<EnemyManager>(Obj("Enemy_spawner", null, 30, 1.01f, 0));
		spawner.evilShape = Enemy("Hedgehog_evil", "Hedgehog");
		spawner.friendShape = Enemy("Hedgehog_friend", "Hedgehog");
		spawner.target_FX = Prefab("Pop_fx");
		spawner.sound_pop = new AudioClip("pop", 0.2f);
		spawner.sound_zombie = new AudioClip("zombie", 0.2f);

		GameObject tibul = Obj("Tibul", null, 10, 4, 0);
		GameObject body = Obj("Tibul_body", tibul.transform, 0, 0, 0);
		Add<AudioSource>(body);
		Add<AudioPlayer>(body);
		Clips(body, "Tibule@Intro");
		// Tibule@Intro sends SetReady with the int 1 at the end of its 1 s length.
		Event(body, "Tibule@Intro", 1, "SetReady", 1);
		Add<TibulController>(body);
		PlaneIcon tuto = Icon("Tuto_screen", tibul.transform, 0, 1, 12);
		Icon("Tuto_text", tuto.transform, 0, 0);
		Icon("Tuto_frame", tuto.transform, 0, 0);
		// Tibule_zone is 2 wide around x -2, spanning -3 to -1, so the hero meets it before the
		// first coin.
		GameObject tibule_zone = Obj("Tibule_zone", null, -2, 1, 0, "Zone");
		Box(tibule_zone, 2, 4, 4, true);
		ZoneInstruction tibule_point = Add<ZoneInstruction>(tibule_zone);
		tibule_point.type_zone = ZoneType.TIBULE_POINT;
		tibule_point.hologram_type = HologramType.START_LEVEL;

		// End_zone is 1 wide around x -16, spanning -16.5 to -15.5, past the last coin at -10.
		GameObject end_zone = Obj("End_zone", null, -16, 1, 0, "Zone");
		Box(end_zone, 1, 4, 4, true);
		Add<ZoneInstruction>(end_zone).type_zone = ZoneType.END_POINT;
	}
}
