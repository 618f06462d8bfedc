// Main menu jobs: intro, screen buttons, credits, language, sound, finish screen, purchase, quit.
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Looks up a screen by object name for the IsShowing checks below.
	/// </summary>
	static ScreenStandard Screen(string name) { return Play.Get<ScreenStandard>(name); }

	[Fact]
	public void IntroShowsPicturesThenSkipsToStartForGood()
	{
		// The false argument is expected to leave the intro running: it starts on the first story
		// picture with the skip button hidden.
		Play.Menu(false);
		PlaneIcon cell = Play.Get<PlaneIcon>("Story_cell");
		Renderer skip = Play.Get<Renderer>("Skip_button");
		Assert.Same(cell.textures[0], cell.renderer.material);
		Assert.False(skip.enabled);
		// After 5.1 s the second picture is shown and the skip button appears, while the intro
		// screen is still up.
		Host.Run(5.1f);
		Assert.Same(cell.textures[1], cell.renderer.material);
		Assert.True(skip.enabled);
		Assert.True(Screen("Intro_screen").IsShowing());

		Play.Click("Skip_button");
		Host.Run(4);
		Assert.True(ScreenManager.GetInstance().IsIntroDone());
		Assert.True(Screen("Start_screen").IsShowing());

		// Reloading the menu after a skip must not bring the intro back: its screen object is gone
		// and the start screen shows directly.
		Host.Load("Main_menu");
		Host.Run(4);
		Assert.Null(Play.Find("Intro_screen"));
		Assert.True(Screen("Start_screen").IsShowing());
	}

	[Fact]
	public void SwitchScreenButtonMovesTheTargetInFrontAfterItsTimeout()
	{
		Play.Menu();
		Play.Click("Play_button");
		Host.Run(0.3f);
		Assert.True(Screen("Start_screen").IsShowing());
		// 0.3 s after the click the start screen still shows and the button is scaled as pressed.
		// After the timeout the scale is back to one and the start screen has moved to (30, 0,
		// -10).
		Assert.NotEqual(new Vector3(1, 1, 1), Play.Find("Play_button").transform.localScale);
		Host.Run(4);
		Assert.True(Screen("World_screen").IsShowing());
		Assert.Equal(new Vector3(1, 1, 1), Play.Find("Play_button").transform.localScale);
		Play.Near(new Vector3(30, 0, -10), Play.Find("Start_screen").transform.position);
	}

	[Fact]
	public void CreditsScrollUpThenReturnToStartRewound()
	{
		Play.Menu();
		Play.Click("Credit_button");
		Host.Run(4);
		Material plane = Play.Get<Renderer>("Credits_plane").material;
		Assert.True(Play.Get<Renderer>("Credits_plane").enabled);
		// The credits start with a negative texture offset and scroll toward zero. The loop waits
		// until the offset reaches -0.01, capped at 40 s of game time, then expects the plane
		// hidden after more than 25 s.
		Assert.True(plane.GetTextureOffset("_MainTex").y < -0.005f);
		while (plane.GetTextureOffset("_MainTex").y < -0.01f && Time.time < 40) Host.Frame();
		Assert.False(Play.Get<Renderer>("Credits_plane").enabled);
		Assert.True(Time.time > 25);
		Host.Run(4);
		Assert.True(Screen("Start_screen").IsShowing());
	}

	[Fact]
	public void LanguageButtonsSwitchEveryLabel()
	{
		Play.Menu();
		PlaneButton play = Play.Get<PlaneButton>("Play_button");
		Play.Click("EN_button");
		// Texture index 0 is the English label and 1 the French one, for buttons and icons alike.
		Assert.False(GameManager.GetInstance().IsFR());
		Assert.Same(play.textures[0], play.renderer.material);
		Assert.Same(Play.Get<PlaneIcon>("Titre_icon").textures[0], Play.Get<Renderer>("Titre_icon").material);
		Play.Click("FR_button");
		Assert.True(GameManager.GetInstance().IsFR());
		Assert.Same(play.textures[1], play.renderer.material);
		Assert.Same(Play.Get<PlaneIcon>("Titre_icon").textures[1], Play.Get<Renderer>("Titre_icon").material);
	}

	[Fact]
	public void SoundButtonTogglesSoundAndItsTexture()
	{
		Play.Menu();
		PlaneButton sound = Play.Get<PlaneButton>("Sound_button"), quit = Play.Get<PlaneButton>("Quit_button");
		// Sound starts enabled, shown by texture 1, while the quit button uses texture 0.
		Assert.Same(sound.textures[1], sound.renderer.material);
		Assert.Same(quit.textures[0], quit.renderer.material);
		Play.Click("Sound_button");
		Host.Run(0.6f);
		Assert.False(GameManager.GetInstance().IsSoundEnable());
		Assert.True(AudioListener.pause);
		Assert.Same(sound.textures[0], sound.renderer.material);
		Play.Click("Sound_button");
		Host.Run(0.6f);
		Assert.False(AudioListener.pause);
		Assert.Same(sound.textures[1], sound.renderer.material);

		PlaneButton bare = Scenes.Button("Bare_sound_button", null, 0, -3, PlaneButtonType.SOUND);
		// A sound button with an empty texture list and auto_scale set must run without logging
		// errors and scale to 0.256 on x.
		bare.textures = new Material[0];
		bare.renderer.material = Scenes.Mats(1)[0];
		bare.auto_scale = true;
		Host.Run(0.1f);
		Assert.Empty(Host.Errors);
		Assert.Equal(0.256f, bare.transform.localScale.x, 3);
	}

	[Fact]
	public void FinishScreenShowsItsButtonAfterPopTime()
	{
		Play.Menu();
		ScreenManager.GetInstance().SwitchToScreen((int)ScreenType.FINISH);
		Host.Run(4);
		Assert.True(Screen("Finish_screen").IsShowing());
		// The finish button is still hidden 4 s after the switch and visible 5 s later.
		Assert.False(Play.Get<Renderer>("Finish_button").enabled);
		Host.Run(5);
		Assert.True(Play.Get<Renderer>("Finish_button").enabled);
	}

	[Fact]
	public void FixedButtonKeepsItsViewportPointWhenTheCameraMoves()
	{
		Play.Scene(() =>
		{
			GameObject cam = Scenes.Obj("Menu_camera", null, 0, 0, 0, "MainCamera");
			// The camera is turned 180° about y. Moving it 5 units along x must shift the fixed
			// button by the same 5, from x 2 to 7, keeping its place in the view.
			cam.transform.rotation = Quaternion.Euler(0, 180, 0);
			Scenes.Add<Camera>(cam);
			Scenes.Button("Fixed_button", null, 2, 1, PlaneButtonType.NONE).transform.position = new Vector3(2, 1, -10);
			Play.Find("Fixed_button").GetComponent<PlaneButton>().position_fixed = true;
		});
		Host.Run(0.1f);
		Play.Near(new Vector3(2, 1, -10), Play.Find("Fixed_button").transform.position);
		Play.Find("Menu_camera").transform.position = new Vector3(5, 0, 0);
		Host.Frame();
		Play.Near(new Vector3(7, 1, -10), Play.Find("Fixed_button").transform.position);
	}

	[Fact]
	public void PurchaseStaysUnpaidUnlessTheStoreAnswersPaid()
	{
		Play.Menu();
		GameObject version = Play.Find("Version_icon");
		Play.Click("Payement_button");
		Host.Run(4);
		Assert.True(Screen("Paiement_screen").IsShowing());
		// Without a paid answer from the store, neither buying nor restoring unlocks the full
		// version, and the version icon and payment button stay visible.
		Play.Click("Buy_button");
		Play.Click("Restore_button");
		Assert.False(GameManager.GetInstance().IsFullVersion());
		Assert.True(version.activeSelf);
		Assert.True(Play.Find("Payement_button").activeSelf);

		// Once the store is set to answer paid, a single buy unlocks the full version and hides
		// the version icon.
		GameManager.GetInstance().GetFGU().AnswerPaidForTest();
		Play.Click("Buy_button");
		Assert.True(GameManager.GetInstance().IsFullVersion());
		Assert.False(version.activeSelf);
	}

	[Fact]
	public void QuitAfterALevelSavesPreferencesClearsTheKeptStoreAndQuits()
	{
		// A temporary file receives the saved preferences so they can be read back at the end.
		string file = Path.GetTempFileName();
		Play.Level();
		// The menu is reached from a level, so the quit runs after a level has been played.
		ScreenManager.GetInstance().SwitchToScene("Main_menu", 1, true);
		Host.Run(4);
		Host.SetPrefsFile(file);
		PlayerPrefs.SetInt("W_1_L_2_lock", 1);
		Play.Click("Payement_button");
		Host.Run(4);
		Play.Click("Buy_button");
		FullGameUnlocker store = GameManager.GetInstance().GetFGU();
		Assert.True(store != null);
		// Buying without a paid answer leaves one pending transaction. Quitting must clear it,
		// call quit and write the lock preference to the file.
		Assert.Equal(1, store.GetPendingTransactions());
		ScreenManager.GetInstance().SwitchToScreen(1);
		Host.Run(4);
		Play.Click("Quit_button");
		Host.Run(0.6f);
		Assert.True(Host.QuitCalled);
		Assert.Equal(0, store.GetPendingTransactions());
		Assert.Contains("W_1_L_2_lock=1", File.ReadAllText(file));
	}
}
