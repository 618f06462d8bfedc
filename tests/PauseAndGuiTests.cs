// Pause, restart, focus, the GUITexture HUD and the development helpers.
using UnityEngine;
using Xunit;

public class PauseAndGuiTests
{
	[Fact]
	public void PauseButtonStopsTimeAndSoundThenResumes()
	{
		// Loads the level scene directly through the host instead of through Play.Level.
		Host.Reset();
		Scenes.Register();
		Host.Load("TK_M1_Lvl1");
		Host.Run(0.2f);
		Play.Click("Pause_button");
		Host.Run(0.6f);
		Assert.Null(Play.Find("Controls"));
		// 0.6 s after the click the controls are gone but time still runs. Only after a further
		// 0.5 s is time stopped and audio paused, with the camera moved to about (60, 500, 0).
		Assert.Equal(1, Time.timeScale);
		Host.Run(0.5f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Play.Near(new Vector3(60, 500, 0), Camera.main.transform.position, 0.2f);
		Play.Click("Resume_button");
		Host.Run(0.6f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.NotNull(Play.Find("Controls"));
	}

	[Fact]
	public void LosingFocusPausesALevelAndFreezesTheMenu()
	{
		Play.Menu(false);
		// In the menu, losing focus stops time and regaining it restarts it. In a level, losing
		// focus also removes the controls within 0.6 s.
		Host.Focus(false);
		Assert.Equal(0, Time.timeScale);
		Host.Focus(true);
		Assert.Equal(1, Time.timeScale);
		Play.Level();
		Host.Focus(false);
		Host.Run(0.6f);
		Assert.Null(Play.Find("Controls"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void RestartReloadsTheLevelThroughTheLoadingScene()
	{
		Play.Level();
		Play.Walk(1, 0.45f);
		// Walking for 0.45 s picks up one coin, which the restart must reset to zero.
		Assert.Equal(1, Play.Hero.GetCoins());
		GameChallenge first = Play.One<GameChallenge>();
		first.PauseLevel();
		Host.Run(1.2f);
		// Restart goes through the loading scene. Afterwards a new GameChallenge exists and time
		// runs again.
		Play.Click("Restart_button");
		Host.Run(1);
		Assert.Equal("Loading_scene", Application.loadedLevelName);
		Assert.NotSame(first, Play.One<GameChallenge>());
		Assert.Equal(0, Play.Hero.GetCoins());
		Assert.Equal(1, Time.timeScale);
	}

	static GUITexture Gui(string name, float x, float y)
	{
		GUITexture gui = Scenes.Add<GUITexture>(Scenes.Obj(name, null, x, y, 0));
		// A 256×128 texture gives each element a 2:1 aspect, which the AutoScale results below
		// rely on.
		gui.texture = new Texture2D(256, 128);
		return gui;
	}

	[Fact]
	public void GuiTextureHudShowsLivesHealthAndCoins()
	{
		Play.Level(extra: () =>
		{
			GUIHudManager hud = Scenes.Add<GUIHudManager>(Scenes.Obj("Gui_hud", null, 0, 0, 0));
			hud.lives = Gui("Gui_lives", 0, 0);
			Scenes.Add<GUICounter>(hud.lives.gameObject).number_table = Scenes.Texs(10);
			hud.health_bar = Gui("Gui_health", 0, 0);
			Scenes.Add<GUILifeBar>(hud.health_bar.gameObject).health_state = Scenes.Texs(11);
			hud.coin_digit_1 = Gui("Gui_coin", 0, 0);
			Scenes.Add<GUICounter>(hud.coin_digit_1.gameObject).number_table = Scenes.Texs(10);
			GUITexture stretched = Gui("Gui_stretch", 0.5f, 0.25f);
			stretched.pixelInset = new Rect(10, 20, 100, 50);
			Scenes.Add<GUIStretch>(stretched.gameObject);
		});
		Play.Walk(1, 0.45f);
		Host.Frame();
		// After the walk, lives show digit 3, health state 6 and coins digit 1. Half a point of
		// damage then lowers the health state to 5.
		Assert.Same(Play.Get<GUICounter>("Gui_lives").number_table[3], Play.Get<GUITexture>("Gui_lives").texture);
		Assert.Same(Play.Get<GUILifeBar>("Gui_health").health_state[6], Play.Get<GUITexture>("Gui_health").texture);
		Assert.Same(Play.Get<GUICounter>("Gui_coin").number_table[1], Play.Get<GUITexture>("Gui_coin").texture);
		Play.Hero.StartCoroutine(Play.Hero.AddDamage(0.5f));
		Host.Frame();
		Assert.Same(Play.Get<GUILifeBar>("Gui_health").health_state[5], Play.Get<GUITexture>("Gui_health").texture);

		GUITexture gui = Play.Get<GUITexture>("Gui_stretch");
		// These match a 1024×768 screen. The inset is shifted by the element's viewport position
		// (0.5 × 1024 + 10 = 522, 0.25 × 768 + 20 = 212) and the position is reset to zero.
		Assert.Equal(new Rect(522, 212, 100, 50), gui.pixelInset);
		Assert.Equal(Vector3.zero, gui.transform.position);
		GUIStretch stretch = gui.GetComponent<GUIStretch>();
		stretch.AutoScale();
		// AutoScale fits the texture to the screen and keeps its aspect. 256×128 fills the 1024
		// width at height 512, while 128×256 fills the 768 height at width 384, centred at x (1024
		// − 384) / 2 = 320.
		Assert.Equal(new Rect(0, 0, 1024, 512), gui.pixelInset);
		gui.texture = new Texture2D(128, 256);
		stretch.AutoScale();
		Assert.Equal(new Rect(320, 0, 384, 768), gui.pixelInset);
		Host.Frame();
		stretch.GetElementScreenRect();
		Assert.Equal(55.6f, gui.pixelInset.width, 3);
		Assert.Equal(24.6f, gui.pixelInset.height, 3);
	}

	static void TouchFor(TouchPhase phase, float x, float y)
	{
		// Sets a single touch with the given phase and position, then advances one frame so
		// scripts see it.
		Host.Touches(new Touch { phase = phase, position = new Vector2(x, y) });
		Host.Frame();
	}

	[Fact]
	public void GuiPauseButtonFlipsOnlyWhenATouchBeginsOnIt()
	{
		Play.Scene(() => Scenes.Add<GUIButton>(Scenes.Obj("Gui_pause", null, 0, 0, 0)).GetComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 100));
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		// The button covers pixels 0 to 100, and only a Began touch inside it flips the pause. A
		// stationary touch and a touch at (500, 500) both leave time stopped.
		TouchFor(TouchPhase.Began, 50, 50);
		Assert.Equal(0, Time.timeScale);
		TouchFor(TouchPhase.Stationary, 50, 50);
		Host.Frame();
		Assert.Equal(0, Time.timeScale);
		TouchFor(TouchPhase.Began, 500, 500);
		Assert.Equal(0, Time.timeScale);
		TouchFor(TouchPhase.Began, 50, 50);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void DevelopmentHelpersShowFireTypeTouchesAndSpriteFrames()
	{
		Play.Level(extra: () =>
		{
			Scenes.Add<GUIDebugger>(Scenes.Obj("Debugger", null, 0, 0, 0)).fire = Scenes.Add<GUIText>(Scenes.Obj("Fire_text", null, 0, 0, 0));
			GUITouches touches = Scenes.Add<GUITouches>(Scenes.Obj("Touches", null, 0, 0, 0));
			touches.gui = Gui("Touch_pad", 0, 0);
			touches.gui.pixelInset = new Rect(0, 0, 100, 100);
			touches.text = Scenes.Add<GUIText>(Scenes.Obj("Touch_text", null, 0, 0, 0));
			GameObject sprite = Scenes.Obj("Sprite", null, 0, 0, 0);
			Scenes.Add<Renderer>(sprite);
			Scenes.Add<AnimSprite>(sprite);
			Scenes.Add<SpriteReader>(sprite);
			Scenes.Add<Renderer>(Scenes.Obj("Lava", null, 0, 0, 0));
			Scenes.Add<AnimateUv>(Play.Find("Lava")).enable_rotate = true;
		});
		Host.Frame();
		// The fire type text starts at NormalBall and becomes BigBall after the hero gains a fire
		// ball.
		Assert.Equal("Fire : NormalBall", Play.Get<GUIText>("Fire_text").text);
		Play.Hero.AddFireBall();
		TouchFor(TouchPhase.Ended, 50, 60);
		Assert.Equal("Fire : BigBall", Play.Get<GUIText>("Fire_text").text);
		Assert.Equal("Touch X=50 Y=60", Play.Get<GUIText>("Touch_text").text);

		// Advances by the difference so that Time.time becomes 0.55 before the sprite frames are
		// read.
		Host.Frame(0.55f - Time.time);
		Material sheet = Play.Get<Renderer>("Sprite").material;
		Play.Get<AnimSprite>("Sprite").aniSprite(4, 2, 0, 0, 8, 10);
		// With 4 columns and 2 rows at 10 fps, 0.55 s gives frame 5 of 8. The expected offset
		// (0.25, 0) and scale (0.25, 0.5) match the second column of that cell grid.
		Assert.Equal(new Vector2(0.25f, 0), sheet.mainTextureOffset);
		Assert.Equal(new Vector2(0.25f, 0.5f), sheet.mainTextureScale);
		Play.Get<SpriteReader>("Sprite").AnimSprite(4, 2, 0, 0, 8, 10);
		Assert.Equal(new Vector2(0.25f, 0), sheet.GetTextureOffset("_BumpMap"));
		// The lava texture is expected to have scrolled -0.55 / 40 on y, one fortieth per second
		// of elapsed time, and enable_rotate must turn its forward axis toward negative x.
		Assert.Equal(-0.55f / 40, Play.Get<Renderer>("Lava").material.GetTextureOffset("_MainTex").y, 4);
		Assert.True(Play.Find("Lava").transform.forward.x < 0);
	}
}
