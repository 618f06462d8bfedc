// Progress jobs: world and level select, starting a level, level end, end-screen buttons.
using UnityEngine;
using Xunit;

public class ProgressTests
{
	/// <summary>
	/// World 1 is expected to be enabled with no saved key, world 2 only through its lock key, and
	/// world 3 stays disabled without one.
	/// </summary>
	[Fact]
	public void WorldButtonsOpenWorldOneAndUnlockedWorlds()
	{
		Play.Menu();
		// The lock is saved after the menu has already loaded, so the test expects one frame to be
		// enough for the buttons to pick it up.
		PlayerPrefs.SetInt("W_2_lock", 1);
		Host.Frame();
		Assert.True(Play.Get<PlaneButton>("M1_button").IsEnable());
		Assert.True(Play.Get<PlaneButton>("M2_button").IsEnable());
		Assert.False(Play.Get<PlaneButton>("M3_button").IsEnable());
	}

	[Fact]
	public void LevelButtonsFollowSavedLocksAndStars()
	{
		Play.Menu();
		// Saved keys follow the pattern W_<world>_L_<level>_lock and
		// W_<world>_L_<level>_star_<index>; here level 3 is unlocked and level 1 gets star 1.
		PlayerPrefs.SetInt("W_2_L_3_lock", 1);
		PlayerPrefs.SetInt("W_2_L_1_star_1", 1);
		Host.Frame();
		Transform world = Play.Find("M2_screen").transform;
		// Level 1 counts as open with no lock key, while level 2 stays closed because nothing
		// unlocks it.
		Assert.True(world.FindChild("Lvl1_button").GetComponent<PlaneButton>().IsEnable());
		Assert.False(world.FindChild("Lvl2_button").GetComponent<PlaneButton>().IsEnable());
		Assert.True(world.FindChild("Lvl3_button").GetComponent<PlaneButton>().IsEnable());
		Assert.True(world.FindChild("Lvl1_button/Star_1").GetComponent<PlaneIcon>().IsEnable());
		Assert.False(world.FindChild("Lvl1_button/Star_0").GetComponent<PlaneIcon>().IsEnable());

		// The click only lands after four seconds of frames, so the switch to the world 2 screen
		// has time to run first.
		ScreenManager.GetInstance().SwitchToScreen((int)ScreenType.WORLD_2);
		Host.Run(4);
		Scenes.Click(world.FindChild("Lvl3_button").gameObject);
		Host.Run(0.5f);
		Assert.Equal("TK_M2_Lvl3", ScreenManager.GetInstance().GetCurrentScene());
	}

	[Fact]
	public void LevelButtonStartsTheLevelThroughTheLoadingScene()
	{
		Play.Menu();
		ScreenManager.GetInstance().SwitchToScreen((int)ScreenType.WORLD_1);
		Host.Run(4);
		Scenes.Click(Play.Find("M1_screen").transform.FindChild("Lvl1_button").gameObject);
		// After 0.6 seconds the loading scene is expected to still be current, holding the
		// challenge but no menu camera.
		Host.Run(0.6f);
		Assert.Equal("Loading_scene", Application.loadedLevelName);
		Assert.NotNull(Play.One<GameChallenge>());
		Assert.Null(Play.Find("Menu_camera"));
		CameraGameScreen screens = Play.One<CameraGameScreen>();
		Assert.Same(screens.sound_list[0], screens.GetComponent<AudioSource>().clip);
		PlaneCounter total_units = Play.Get<PlaneCounter>("Digit_6");
		// The total-units counter is expected to show texture 3 from its number table.
		Assert.Same(total_units.number_table[3], total_units.renderer.material.mainTexture);

		// Level 4 is given its own story screen, so the switch can ask to open the STORY screen on
		// arrival.
		Host.AddScene("TK_M1_Lvl4", () => { Scenes.Level(); Scenes.MenuScreen("Story_screen", ScreenType.STORY, 0, 60); });
		ScreenManager.GetInstance().SwitchToScene("TK_M1_Lvl4", (int)ScreenType.STORY, true);
		Host.Run(4);
		Assert.True(Play.Get<ScreenStandard>("Story_screen").IsShowing());
	}

	[Fact]
	public void EndZoneShowsTheEndScreenAndSavesProgress()
	{
		Play.Finish("TK_M1_Lvl1");
		// Running right through TK_M1_Lvl1 picks up three coins, which earns star 1 but not star
		// 2.
		Assert.Equal(3, Play.Hero.GetCoins());
		PlaneIcon coins_star = Play.Get<PlaneIcon>("Stars_1_icon");
		Assert.Same(coins_star.textures[1], coins_star.renderer.material);
		Assert.NotSame(Play.Get<PlaneIcon>("Stars_2_icon").textures[1], Play.Get<Renderer>("Stars_2_icon").material);
		Assert.Null(Play.Find("Controls"));
		Assert.True(Play.Get<ScreenStandard>("End_screen").IsShowing());
		Play.Near(Play.Find("Tibule_point").transform.position, Play.Find("Tibul").transform.position);
		// Finishing level 1 saves its coins and star 0, leaves star 1 at zero, unlocks level 2 and
		// marks world 1 as done.
		Assert.Equal(3, PlayerPrefs.GetInt("W_1_L_1_coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("W_1_L_1_star_0"));
		Assert.Equal(0, PlayerPrefs.GetInt("W_1_L_1_star_1"));
		Assert.Equal(1, PlayerPrefs.GetInt("W_1_L_2_lock"));
		Assert.Equal(1, PlayerPrefs.GetInt("W_1_level_done"));
	}

	[Fact]
	public void ContinueLeadsToTheNextLevelAndMenuToTheWorldScreen()
	{
		Play.Finish("TK_M1_Lvl2");
		Play.Click("Continu_button");
		Host.Run(0.6f);
		Assert.Equal("TK_M1_Lvl3", ScreenManager.GetInstance().GetCurrentScene());

		// Play.Finish calls Host.Reset before anything else, so this second run starts clean.
		Play.Finish("TK_M1_Lvl2");
		Play.Click("Menu_button");
		Host.Run(4);
		Assert.Equal("Main_menu", Application.loadedLevelName);
		Assert.True(Play.Get<ScreenStandard>("M1_screen").IsShowing());
	}

	[Theory]
	[InlineData(false, "Paiement_screen")]
	[InlineData(true, "M2_screen")]
	public void ContinueAfterWorldOneOpensWorldTwoOrThePayment(bool full_version, string screen)
	{
		Play.Finish("TK_M1_Lvl5");
		// The full-game flag is set after the level has ended but before the click, so the choice
		// of screen depends on it at click time.
		if (full_version) PlayerPrefs.SetInt("TKR_FULL_GAME", 1);
		Play.Click("Continu_button");
		Host.Run(4);
		Assert.Equal("Main_menu", Application.loadedLevelName);
		Assert.True(Play.Get<ScreenStandard>(screen).IsShowing());
		// World 2 is unlocked whether or not the payment screen comes up.
		Assert.Equal(1, PlayerPrefs.GetInt("W_2_lock"));
		Assert.True(Play.Get<PlaneButton>("M2_button").IsEnable());
	}

	[Fact]
	public void AnEnemyCountedTwiceKeepsTheEnemyStar()
	{
		Play.Level();
		GameChallenge challenge = Play.One<GameChallenge>();
		// Two calls leave the dead-enemy count at 1.
		challenge.AddDeadEnemis();
		challenge.AddDeadEnemis();
		Assert.Equal(1, challenge.GetDeadEnemis());
		// CloseLevel is expected to save the enemy star for level 1 from that count.
		challenge.CloseLevel();
		Assert.Equal(1, PlayerPrefs.GetInt("W_1_L_1_star_1"));
	}
}
