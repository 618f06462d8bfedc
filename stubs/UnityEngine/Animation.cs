// Stand-in for the Unity engine (not rebuilt here): the legacy Animation component. Clips move
// nothing; a playing state advances its time and, as it passes an AnimationEvent, calls that
// function on the object's scripts through SendMessage.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
		public float floatParameter;
		public string stringParameter;
		public Object objectReferenceParameter;
	}

	public sealed class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode = WrapMode.Default;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public sealed class AnimationState
	{
		public readonly AnimationClip clip;
		public float speed = 1;
		public int layer;
		public WrapMode wrapMode;
		public float time;
		internal bool playing;
		internal float fade_out = -1;

		internal AnimationState(AnimationClip clip) { this.clip = clip; wrapMode = clip.wrapMode; }
		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
		/// <summary>
		/// Does nothing in this stub; in Unity it limits the state to animating the given transform
		/// and its children.
		/// </summary>
		public void AddMixingTransform(Transform mix) { }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		List<string> queue = new List<string>();
		public AnimationClip clip;

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public bool isPlaying { get { return states.Any(s => s.playing); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

		public void AddClip(AnimationClip new_clip, string new_name)
		{
			states.RemoveAll(s => s.name == new_name);
			new_clip.name = new_name;
			states.Add(new AnimationState(new_clip));
			if (clip == null) clip = new_clip;
		}

		void Begin(AnimationState s)
		{
			if (!s.playing) { s.playing = true; s.time = 0; }
			s.fade_out = -1;
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		/// <summary>Starts the state from the beginning unless it is already playing.</summary>
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in states)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.playing = false;
			Begin(s);
			return true;
		}

		/// <summary>Fades the state in and the others of its layer out over fade_length seconds.</summary>
		public void CrossFade(string name, float fade_length = 0.3f)
		{
			AnimationState s = this[name];
			if (s == null) return;
			foreach (AnimationState o in states)
				if (o != s && o.layer == s.layer && o.playing && o.fade_out < 0) o.fade_out = fade_length;
			Begin(s);
		}

		/// <summary>Plays the state once the states playing now have ended.</summary>
		public void PlayQueued(string name)
		{
			if (this[name] == null) return;
			if (isPlaying) queue.Add(name);
			else Begin(this[name]);
		}

		public void Stop() { foreach (AnimationState s in states) s.playing = false; queue.Clear(); }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Where(s => s.playing).ToList())
			{
				float before = s.playing && s.time == 0 ? -1e-6f : s.time;
				s.time += dt * s.speed;
				foreach (AnimationEvent e in s.clip.events.ToList())
					if (e.time > before && e.time <= s.time && !destroyed) Host.Send(gameObject, e);
				if (s.time >= s.length)
				{
					if (s.wrapMode == WrapMode.Loop) s.time = s.length > 0 ? s.time % s.length : 0;
					else if (s.wrapMode != WrapMode.ClampForever) { s.playing = false; s.time = 0; }
				}
				if (s.fade_out >= 0 && (s.fade_out -= dt) <= 0) { s.playing = false; s.fade_out = -1; }
			}
			if (!isPlaying && queue.Count > 0)
			{
				Begin(this[queue[0]]);
				queue.RemoveAt(0);
			}
		}

		internal override void ResetForCopy()
		{
			states = states.Select(s => new AnimationState(s.clip) { speed = s.speed, layer = s.layer, wrapMode = s.wrapMode }).ToList();
			queue = new List<string>();
		}
	}
}
