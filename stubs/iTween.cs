// Small working replacement for the iTween tweening library (outside code, served by no registry):
// only the members the game calls. A tween is a script on its object, runs on scaled time, eases
// by the named ease and ends exactly on its target; a punch or a shake ends where it began. A new
// tween of the same kind replaces the running one, unless it asks for the very same move.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private enum Kind { MOVE, PUNCH_SCALE, PUNCH_POSITION, SHAKE, ROTATE }

	/// <summary>
	/// Shakes draw from this fixed-seed generator, so they repeat from run to run, unlike iTween,
	/// which uses Unity's random values.
	/// </summary>
	private static readonly System.Random random = new System.Random(7);

	private Kind kind;
	private Hashtable args;
	private float duration;
	private float elapsed;
	private string ease;
	private Vector3 from;
	private Vector3 to;
	private Quaternion rotation_from;
	private Quaternion rotation_to;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			table[pairs[i]] = pairs[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MOVE, args); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, Kind.PUNCH_SCALE, args); }
	public static void PunchScale(GameObject target, Vector3 amount, float time) { PunchScale(target, Hash("amount", amount, "time", time)); }
	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, Kind.PUNCH_POSITION, args); }
	public static void PunchPosition(GameObject target, Vector3 amount, float time) { PunchPosition(target, Hash("amount", amount, "time", time)); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.SHAKE, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.ROTATE, args); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in Running(target)) DestroyImmediate(tween);
	}

	private static iTween[] Running(GameObject target)
	{
		return target.components.OfType<iTween>().ToArray();
	}

	private static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (!target) return;
		foreach (iTween running in Running(target))
			if (running.kind == kind)
			{
				if (Same(running.args, args)) return;
				DestroyImmediate(running);
			}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.Begin();
	}

	private static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a)
		{
			if (!b.ContainsKey(e.Key)) return false;
			object x = e.Value, y = b[e.Key];
			bool same = IsNumber(x) && IsNumber(y) ? Number(x) == Number(y) : Equals(x, y);
			if (!same) return false;
		}
		return true;
	}

	private static bool IsNumber(object o) { return o is int || o is float || o is double; }
	private static float Number(object o) { return Convert.ToSingle(o); }
	private float Arg(string key, float fallback) { return args.ContainsKey(key) ? Number(args[key]) : fallback; }

	/// <summary>
	/// Only time, easetype or transition, amount, position and x, y, z are read, so iTween's delay,
	/// speed, looptype and callback keys such as oncomplete have no effect here.
	/// </summary>
	private void Begin()
	{
		duration = Arg("time", 1);
		ease = (string)(args["easetype"] ?? args["transition"] ?? "easeOutExpo");
		Vector3 amount = args.ContainsKey("amount") ? (Vector3)args["amount"] : new Vector3(Arg("x", 0), Arg("y", 0), Arg("z", 0));
		switch (kind)
		{
			case Kind.MOVE:
				from = transform.position;
				to = args.ContainsKey("position") ? (Vector3)args["position"]
					: new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
				break;
			case Kind.PUNCH_SCALE:
				from = transform.localScale;
				to = amount;
				break;
			case Kind.ROTATE:
				rotation_from = transform.rotation;
				// The target comes from amount or x, y, z, where iTween's RotateTo takes a
				// rotation key or x, y, z.
				rotation_to = Quaternion.Euler(amount);
				break;
			default:
				from = transform.position;
				to = amount;
				break;
		}
	}

	public virtual void Update()
	{
		elapsed += Time.deltaTime;
		float p = duration > 0 ? Mathf.Min(1, elapsed / duration) : 1;
		float kick = Mathf.Sin(p * Mathf.PI * 4) * (1 - p);
		switch (kind)
		{
			case Kind.MOVE: transform.position = Vector3.LerpUnclamped(from, to, Ease(ease, p)); break;
			case Kind.PUNCH_SCALE: transform.localScale = from + to * kick; break;
			case Kind.PUNCH_POSITION: transform.position = from + to * kick; break;
			case Kind.ROTATE: transform.rotation = Quaternion.Lerp(rotation_from, rotation_to, Ease(ease, p)); break;
			case Kind.SHAKE:
				Vector3 shake = new Vector3(Swing(to.x), Swing(to.y), Swing(to.z)) * (1 - p);
				transform.position = from + shake;
				break;
		}
		if (p >= 1) DestroyImmediate(this);
	}

	private static float Swing(float amount) { return (float)(random.NextDouble() * 2 - 1) * amount; }

	private static float Ease(string name, float t)
	{
		const float c4 = 2 * Mathf.PI / 3, c5 = 2 * Mathf.PI / 4.5f;
		if (t <= 0) return 0;
		if (t >= 1) return 1;
		switch (name)
		{
			case "easeInSine": return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case "easeOutSine": return Mathf.Sin(t * Mathf.PI / 2);
			case "easeInOutSine": return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
			case "easeInExpo": return Mathf.Pow(2, 10 * t - 10);
			case "easeInOutExpo": return t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, -20 * t + 10)) / 2;
			case "easeInElastic": return -Mathf.Pow(2, 10 * t - 10) * Mathf.Sin((t * 10 - 10.75f) * c4);
			case "easeOutElastic": return Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * c4) + 1;
			case "easeInOutElastic":
				return t < 0.5f
					? -(Mathf.Pow(2, 20 * t - 10) * Mathf.Sin((20 * t - 11.125f) * c5)) / 2
					: Mathf.Pow(2, -20 * t + 10) * Mathf.Sin((20 * t - 11.125f) * c5) / 2 + 1;
			default: return 1 - Mathf.Pow(2, -10 * t);
		}
	}
}
