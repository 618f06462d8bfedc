// Stand-in for the Unity engine (not rebuilt here): the perspective camera's point conversions, and
// renderers, materials, textures, GUI, gizmos and sound that keep the state the scripts set and
// draw or play nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get { return Host.Find(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }

		float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return pixelWidth / pixelHeight; } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 local = new Vector3((2 * v.x - 1) * TanHalf * Aspect * v.z, (2 * v.y - 1) * TanHalf * v.z, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1) * 0.5f, (local.y / (local.z * TanHalf) + 1) * 0.5f, local.z);
		}
		Vector3 ScreenToViewport(Vector3 s)
		{
			Rect r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewport(s)); }
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 v = ScreenToViewport(s);
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
	}

	public class Texture : Object
	{
		public int width, height;
		public Texture(int width, int height) { this.width = width; this.height = height; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height) { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material() { }
		public Material(Texture texture) { mainTexture = texture; }

		public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		internal Vector2 GetTextureScale(string property) { return scales.TryGetValue(property, out Vector2 v) ? v : new Vector2(1, 1); }
		public void SetTextureScale(string property, Vector2 scale) { scales[property] = scale; }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		/// <summary>
		/// material hands back the shared array entry itself, whereas Unity's renderer.material
		/// first gives the renderer its own copy.
		/// </summary>
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		internal override void ResetForCopy() { materials = (Material[])materials.Clone(); }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		/// <summary>Tests a screen point against the pixel inset.</summary>
		public bool HitTest(Vector3 screen_position) { return pixelInset.Contains(screen_position); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public static class GUI
	{
		public static Color color = Color.white;
		/// <summary>
		/// Only records the image and ignores the rectangle and color; Unity draws it.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { Host.drawn.Add(image); }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		/// <summary>Draws nothing; the host keeps the sphere for a reader.</summary>
		public static void DrawWireSphere(Vector3 center, float radius) { Host.wire_spheres.Add((color, center, radius)); }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute, loop;
		/// <summary>
		/// Play does nothing in this stub, where Unity starts the clip.
		/// </summary>
		public void Play() { }

		/// <summary>Makes a short-lived object holding a source with the clip, as the engine does.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject one_shot = new GameObject("One shot audio");
			one_shot.transform.position = position;
			AudioSource source = one_shot.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Object.Destroy(one_shot, clip != null ? clip.length : 0);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}
}
