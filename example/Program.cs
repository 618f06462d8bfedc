// The start: does the engine player's part through UnityEngine.Host. It registers the scenes,
// loads Main_menu and plays it with scripted input: skip the intro, open the level screen, start
// level 1, run right over the coins into the end zone, then Continue. It prints what happens and
// saves the progress to TKR_GAME.prefs in the working folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	static string scene = "", level = "", shown = "";
	static int coins;

	public static void Main()
	{
		Scenes.Register();
		Host.SetPrefsFile(Path.Combine(Directory.GetCurrentDirectory(), "TKR_GAME.prefs"));
		Host.Load("Main_menu");
		Play(3);
		Scenes.Click(GameObject.Find("Skip_button"));
		Play(3);
		Scenes.Click(GameObject.Find("Play_button"));
		Play(3);
		Scenes.Click(GameObject.Find("M1_button"));
		Play(3);
		Scenes.Click(GameObject.Find("M1_screen").transform.FindChild("Lvl1_button").gameObject);
		Play(2);
		Host.SetAxis("Horizontal", 1);
		Play(3);
		Host.SetAxis("Horizontal", 0);
		Play(1);
		Scenes.Click(GameObject.Find("Continu_button"));
		Play(2);

		Console.WriteLine("Progress saved: coins " + PlayerPrefs.GetInt("W_1_L_1_coins")
			+ ", stars " + string.Join(" ", Enumerable.Range(0, 3).Select(s => PlayerPrefs.GetInt("W_1_L_1_star_" + s)))
			+ ", level 2 open " + (PlayerPrefs.GetInt("W_1_L_2_lock") == 1));
		PlayerPrefs.Save();
		foreach (Exception e in Host.Errors) Console.WriteLine("Script error: " + e.Message);
	}

	/// <summary>Runs frames for the given seconds and tells what changed.</summary>
	static void Play(float seconds)
	{
		for (float t = 0; t < seconds; t += 1 / 60f)
		{
			Host.Frame();
			if (Application.loadedLevelName != scene)
				Console.WriteLine("Scene loaded: " + (scene = Application.loadedLevelName));
			ScreenManager manager = ScreenManager.GetInstance();
			if (UnityEngine.Object.FindObjectOfType(typeof(GameChallenge)) && manager && manager.GetCurrentScene() != level)
				Console.WriteLine("Level loaded: " + (level = manager.GetCurrentScene()));
			foreach (ScreenStandard screen in UnityEngine.Object.FindObjectsOfType(typeof(ScreenStandard)))
				if (screen.IsShowing() && screen.name != shown)
					Console.WriteLine("Screen shown: " + (shown = screen.name));
			TikratorProperties hero = UnityEngine.Object.FindObjectOfType(typeof(TikratorProperties)) as TikratorProperties;
			if (hero && hero.GetCoins() != coins)
				Console.WriteLine("Coins taken: " + (coins = hero.GetCoins()));
		}
	}
}
