// Stand-in for the Unity engine (not rebuilt here): time, input, screen, saved preferences,
// application, logging and the coroutine yield instructions, all fed by UnityEngine.Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// This stub returns the plain deltaTime, unlike Unity, which smooths it over recent
		/// frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeScale = 1;
		internal static int frameCount;
	}

	public enum TouchPhase { Began, Stationary, Ended }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly Dictionary<string, int> buttons = new Dictionary<string, int>();
		internal static bool mouse_held;
		internal static int mouse_down_frame = -1;
		internal static Touch[] touch_list = new Touch[0];

		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
		/// <summary>
		/// This stub gives the same set value as GetAxis, with no smoothing on either. In Unity,
		/// GetAxis moves toward keyboard input gradually while GetAxisRaw does not.
		/// </summary>
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static bool GetButtonDown(string name) { return buttons.TryGetValue(name, out int f) && f == Time.frameCount; }
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton(int button) { return button == 0 && mouse_held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse_held && mouse_down_frame == Time.frameCount; }
		public static int touchCount { get { return touch_list.Length; } }
		public static Touch GetTouch(int index) { return touch_list[index]; }
		public static Touch[] touches { get { return (Touch[])touch_list.Clone(); } }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
		public static bool autorotateToLandscapeLeft;
	}

	/// <summary>Int values by key; Save writes them to the file the host names.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		internal static string file;

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void Save()
		{
			if (file != null) File.WriteAllLines(file, values.OrderBy(kv => kv.Key).Select(kv => kv.Key + "=" + kv.Value));
		}
		internal static void Load(string path)
		{
			values.Clear();
			file = path;
			if (path != null && File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					string[] kv = line.Split('=');
					if (kv.Length == 2 && int.TryParse(kv[1], out int v)) values[kv[0]] = v;
				}
		}
	}

	public enum ThreadPriority { Normal, High }

	public static class Application
	{
		public static bool runInBackground;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) { Host.QueueLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Host.QueueLoad(name, true); }
		public static void Quit() { Host.Quit(); }
		/// <summary>Has no effect on the phones the game targets.</summary>
		public static void CancelQuit() { }
	}

	public static class Debug
	{
		/// <summary>
		/// This stub drops the message, unlike Unity, which writes it to the console.
		/// </summary>
		public static void Log(object message) { }
	}

	public static class Profiler
	{
		public static long GetMonoUsedSize() { return GC.GetTotalMemory(false); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
