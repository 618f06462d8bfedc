// The tests' one shared helper: fresh scenes made by the example's scene makers, objects found by
// name, clicks and frames through UnityEngine.Host.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static void Scene(Action make)
	{
		Host.Reset();
		Scenes.Register();
		Host.AddScene("Test", make);
		Host.Load("Test");
	}

	/// <summary>Main_menu, with the intro skipped when asked.</summary>
	public static void Menu(bool skip_intro = true)
	{
		Host.Reset();
		Scenes.Register();
		Host.Load("Main_menu");
		Host.Frame();
		if (!skip_intro) return;
		Host.Run(3);
		Click("Skip_button");
		Host.Run(3);
	}

	/// <summary>A level started from the menu through the ScreenManager, as a level button does.</summary>
	public static void Level(string name = "TK_M1_Lvl1", Action extra = null)
	{
		Menu(false);
		Host.AddScene(name + "_test", () => { Scenes.Level(); extra?.Invoke(); });
		ScreenManager.GetInstance().SwitchToScene(name + "_test", 0, false);
		Host.Run(0.1f);
	}

	/// <summary>Runs the hero right into the end zone of the level.</summary>
	public static void Finish(string name)
	{
		Level(name);
		Host.SetAxis("Horizontal", 1);
		Host.Run(2.5f);
		Host.SetAxis("Horizontal", 0);
		Host.Run(1);
	}

	public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + ", got " + actual);
	}

	public static GameObject Zone(string name, float x, ZoneType type, string tag = "Zone")
	{
		GameObject zone = Scenes.Obj(name, null, x, 1, 0, tag);
		Scenes.Box(zone, 1, 4, 4, true);
		Scenes.Add<ZoneInstruction>(zone).type_zone = type;
		return zone;
	}

	/// <summary>Puts the hero's start on a platform with the given movement, away from the level's own things.</summary>
	public static ItemAction Platform(string name, float width, MovementType movement)
	{
		Find("Start_point").transform.position = new Vector3(40, 3.01f, 0);
		GameObject platform = Scenes.Obj(name, null, 40, 1.5f, 0, "Platform");
		Scenes.Box(platform, width, 1, 4, false);
		ItemAction action = Scenes.Add<ItemAction>(platform);
		action.movement = movement;
		return action;
	}

	/// <summary>Holds the horizontal axis for the given seconds, then lets go.</summary>
	public static void Walk(float axis, float seconds)
	{
		Host.SetAxis("Horizontal", axis);
		Host.Run(seconds);
		Host.SetAxis("Horizontal", 0);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static T One<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }
	public static void Click(string name) { Scenes.Click(Find(name)); }
	public static TikratorProperties Hero { get { return One<TikratorProperties>(); } }
}
