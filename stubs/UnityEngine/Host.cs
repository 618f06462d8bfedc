// Stand-in for the Unity engine (not rebuilt here): UnityEngine.Host does the engine player's part
// for the example and the tests. It registers scenes in build order, loads them, runs frames in
// Unity's order, feeds input, keeps prefabs out of the scene, and tells of focus changes and quit.
// Nothing in src/ calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<(string name, Action make)> scenes = new List<(string, Action)>();
		static readonly List<(Object target, float at)> doomed = new List<(Object, float)>();
		static readonly List<(string name, bool additive)> loads = new List<(string, bool)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;

		internal static readonly List<(Color color, Vector3 center, float radius)> wire_spheres = new List<(Color, Vector3, float)>();
		/// <summary>Exceptions thrown by scripts; the engine logs them and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitCalled { get; private set; }
		public static IReadOnlyList<(Color color, Vector3 center, float radius)> WireSpheres { get { return wire_spheres; } }
		internal static readonly List<Texture> drawn = new List<Texture>();
		/// <summary>The textures GUI.DrawTexture drew in the last frame's OnGUI.</summary>
		public static IReadOnlyList<Texture> Drawn { get { return drawn; } }

		/// <summary>Forgets every scene, object, input, preference and clock, as a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in all.ToList()) DestroyNow(go);
			all.Clear(); scenes.Clear(); doomed.Clear(); loads.Clear(); touching.Clear();
			wire_spheres.Clear(); drawn.Clear(); Errors.Clear();
			Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0; Time.timeScale = 1;
			Input.axes.Clear(); Input.buttons.Clear(); Input.mouse_held = false; Input.touch_list = new Touch[0];
			PlayerPrefs.Load(null);
			Physics.gravity = new Vector3(0, -9.81f, 0); Physics.ignored.Clear();
			AudioListener.pause = false; GUI.color = Color.white;
			Screen.width = 1024; Screen.height = 768;
			Application.loadedLevel = -1; Application.loadedLevelName = "";
			QuitCalled = false;
		}

		// ----- scenes
		/// <summary>Registers a scene in build order; make creates its objects.</summary>
		public static void AddScene(string name, Action make) { scenes.Add((name, make)); }

		/// <summary>Loads a scene now, as the player does at start.</summary>
		public static void Load(string name) { DoLoad(name, false); }

		internal static void QueueLoad(string name, bool additive) { loads.Add((name, additive)); }

		static void DoLoad(string name, bool additive)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0) { Error(new ArgumentException("Scene '" + name + "' is not in the build")); return; }
			if (!additive)
				foreach (GameObject go in all.ToList())
					if (go.transform.parent == null && !go.keep_on_load) DestroyNow(go);
			int first = all.Count;
			building = true;
			try { scenes[index].make(); }
			finally { building = false; }
			if (!additive) { Application.loadedLevel = index; Application.loadedLevelName = name; }
			foreach (GameObject go in all.Skip(first).ToList()) Wake(go);
			foreach (MonoBehaviour mb in Scripts()) Call(mb, "OnLevelWasLoaded", index);
		}

		/// <summary>Keeps an object and its children out of the scene, as a prefab to copy.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.is_prefab = true;
			foreach (Transform t in go.transform.SelfAndDescendants()) all.Remove(t.gameObject);
			return go;
		}

		// ----- input and device
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		/// <summary>Presses a button: GetButtonDown answers true in the next frame only.</summary>
		public static void Press(string button) { Input.buttons[button] = Time.frameCount + 1; }
		public static void Mouse(Vector3 position, bool held)
		{
			if (held && !Input.mouse_held) Input.mouse_down_frame = Time.frameCount + 1;
			Input.mouse_held = held;
			Input.mousePosition = position;
		}
		public static void Touches(params Touch[] touches) { Input.touch_list = touches; }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		/// <summary>Names the file PlayerPrefs.Save writes, and reads what it holds.</summary>
		public static void SetPrefsFile(string path) { PlayerPrefs.Load(path); }
		public static void Focus(bool focus) { foreach (MonoBehaviour mb in Scripts()) Call(mb, "OnApplicationFocus", focus); }

		// ----- frames
		/// <summary>Runs frames of 1/60 s until the given seconds of real time have passed.</summary>
		public static void Run(float seconds) { for (float t = 0; t < seconds - 1e-4f; t += 1 / 60f) Frame(); }

		public static void Frame(float seconds = 1 / 60f)
		{
			if (QuitCalled) return;
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Each("Start");
			if (Time.deltaTime > 0)
			{
				// FixedUpdate and the physics step run once per frame with that frame's delta,
				// unlike Unity, which runs them on a fixed timestep, zero or more times per frame.
				Each("FixedUpdate");
				Physics.Simulate(Time.deltaTime);
				Triggers();
			}
			Each("Update");
			Resume(false);
			foreach (Animation a in Find(typeof(Animation)).Cast<Animation>().ToList())
				if (a.enabled && !a.destroyed) a.Advance(Time.deltaTime);
			Each("LateUpdate");
			drawn.Clear();
			Each("OnGUI");
			Resume(true);
			foreach (var d in doomed.ToList())
				if (d.at <= Time.time) { doomed.Remove(d); DestroyNow(d.target); }
			List<(string, bool)> now = loads.ToList();
			loads.Clear();
			foreach (var (name, additive) in now) DoLoad(name, additive);
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			return all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Live(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy; }

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in Scripts())
			{
				if (!Live(mb) || !mb.enabled || !mb.awoken) continue;
				if (!mb.started) { mb.started = true; Call(mb, "Start", null); }
				if (message != "Start" && Live(mb)) Call(mb, message, null);
			}
		}

		static void Triggers()
		{
			List<Collider> live = Physics.All().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					if (TriggerPair(a, b) && Physics.Overlap(a, b)) now.Add((a, b));
				}
			// OnTriggerStay is sent once per frame here, where Unity sends it with each physics
			// step.
			foreach (var p in now) Touch(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching)
				if (!now.Contains(p) && p.Item1.Live && p.Item2.Live && TriggerPair(p.Item1, p.Item2)) Touch(p, "OnTriggerExit");
			touching = now;
		}

		static bool TriggerPair(Collider a, Collider b)
		{
			return (a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && !Physics.Ignored(a, b)
				&& (Moves(a) || Moves(b));
		}
		static bool Moves(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.gameObject.rigidbody || t.gameObject.GetComponent<CharacterController>()) return true;
			return false;
		}

		static void Touch((Collider a, Collider b) p, string message)
		{
			if (p.a.Live && p.b.Live) p.a.gameObject.SendMessage(message, p.b);
			if (p.a.Live && p.b.Live) p.b.gameObject.SendMessage(message, p.a);
		}

		// ----- coroutines
		internal static void Step(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Error(e); c.stack.Clear(); break; }
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waiting = y;
				c.resume_frame = Time.frameCount;
				if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
				return;
			}
			c.done = true;
			c.runner.coroutines.Remove(c);
		}

		static void Resume(bool end_of_frame)
		{
			foreach (MonoBehaviour mb in Scripts())
				foreach (Coroutine c in mb.coroutines.ToList())
				{
					if (!Live(mb) || c.done || !mb.coroutines.Contains(c)) continue;
					bool ready = c.waiting is WaitForEndOfFrame ? end_of_frame
						: end_of_frame ? false
						: c.waiting is WaitForSeconds ? Time.time >= c.until
						: c.waiting is Coroutine other ? other.done
						: Time.frameCount > c.resume_frame;
					if (ready) Step(c);
				}
		}

		// ----- objects
		internal static void Register(GameObject go) { all.Add(go); }

		internal static IEnumerable<GameObject> Objects() { return all.Where(g => g.activeInHierarchy && !g.destroyed).ToList(); }

		internal static IEnumerable<Object> Find(Type type)
		{
			if (type == typeof(GameObject)) return Objects();
			return Objects().SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToList();
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (building || mb.awoken || !mb.gameObject.activeInHierarchy || !all.Contains(mb.gameObject)) return;
			mb.awoken = true;
			Call(mb, "Awake", null);
		}

		/// <summary>Awakes the scripts of an object and its children that have become active.</summary>
		internal static void Wake(GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
					if (!mb.destroyed) Awake(mb);
		}

		internal static void DestroyLater(Object target, float delay) { doomed.Add((target, Time.time + delay)); }

		internal static void DestroyNow(Object target)
		{
			if (target.destroyed) return;
			if (target is Component c)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (target is GameObject go)
			{
				foreach (Transform t in go.transform.SelfAndDescendants().Reverse())
				{
					t.gameObject.destroyed = true;
					foreach (Component part in t.gameObject.components) part.destroyed = true;
					all.Remove(t.gameObject);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				return;
			}
			target.destroyed = true;
		}

		/// <summary>
		/// Deep copy of an object with its children and components; references inside the copied
		/// hierarchy point at the copies.
		/// </summary>
		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (object made in map.Values.ToList())
				if (made is Component part && !(part is Transform)) Remap(part, part.GetType(), map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Wake(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, true) { tag = source.tag, active_self = source.active_self };
			map[source] = copy;
			Transform t = new Transform { owner = copy, localPosition = source.transform.localPosition, localRotation = source.transform.localRotation, localScale = source.transform.localScale };
			copy.components.Add(t);
			map[source.transform] = t;
			if (parent != null) { t.parent = parent; t.localPosition = source.transform.localPosition; t.localRotation = source.transform.localRotation; }
			all.Add(copy);
			foreach (Component part in source.components.Skip(1))
			{
				Component c = (Component)Copy(part);
				c.NewId();
				c.owner = copy;
				c.ResetForCopy();
				copy.components.Add(c);
				map[part] = c;
			}
			foreach (Transform child in source.transform.children.ToList()) CopyTree(child.gameObject, t, map);
			return copy;
		}

		static object Copy(object o) { return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null); }

		static void Remap(object target, Type type, Dictionary<object, object> map)
		{
			for (; type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(target);
					if (v == null) continue;
					if (v is Object && map.TryGetValue(v, out object mapped)) f.SetValue(target, mapped);
					else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
					{
						Array fresh = (Array)arr.Clone();
						for (int i = 0; i < fresh.Length; i++)
							if (fresh.GetValue(i) != null && map.TryGetValue(fresh.GetValue(i), out object m)) fresh.SetValue(m, i);
						f.SetValue(target, fresh);
					}
					else if (!(v is Object) && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false) && !(v is string) && !(v is Array)
						&& v.GetType().Assembly != typeof(object).Assembly)
					{
						object inner = Copy(v);
						Remap(inner, inner.GetType(), map);
						f.SetValue(target, inner);
					}
				}
		}

		// ----- messages
		internal static void Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type p = ps[0].ParameterType;
				object arg = value;
				if (value is AnimationEvent e)
					arg = p == typeof(int) ? e.intParameter : p == typeof(float) ? e.floatParameter
						: p == typeof(string) ? e.stringParameter : (object)e.objectReferenceParameter;
				args = new[] { arg };
			}
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException ex) { Error(ex.InnerException); }
		}

		internal static void Send(GameObject go, AnimationEvent e) { go.SendMessage(e.functionName, e); }

		static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			return m;
		}

		static void Error(Exception e) { Errors.Add(e); }

		internal static void Quit()
		{
			foreach (MonoBehaviour mb in Scripts()) Call(mb, "OnApplicationQuit", null);
			QuitCalled = true;
		}
	}
}
