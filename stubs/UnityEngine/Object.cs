// Stand-in for the Unity engine (not rebuilt here): objects, components, scripts and game objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int next_id;
		int instance_id = ++next_id;
		internal bool destroyed;
		string object_name = "";

		public virtual string name { get { return object_name; } set { object_name = value; } }
		public int GetInstanceID() { return instance_id; }
		internal void NewId() { instance_id = ++next_id; destroyed = false; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool a_null = IsNull(a), b_null = IsNull(b);
			if (a_null || b_null) return a_null && b_null;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other == null ? destroyed : ReferenceEquals(this, other); }
		public override int GetHashCode() { return instance_id; }
		public override string ToString() { return name; }

		public static void print(object message) { Debug.Log(message); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) Host.DestroyLater(obj, t); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored, so every live object goes to Host.DestroyNow, whereas
		/// Unity refuses to destroy an asset unless that flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (obj) Host.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep_on_load = true;
		}

		public static Object FindObjectOfType(Type type) { return Host.Find(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Host.Find(type).ToList();
			Array typed = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) typed.SetValue(found[i], i);
			return (Object[])typed;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Collider collider { get { return owner.collider; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Animation animation { get { return owner.animation; } }
		public Camera camera { get { return owner.camera; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		/// <summary>What a copy made by Instantiate must not share with its original.</summary>
		internal virtual void ResetForCopy() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so setting it runs no OnEnable or OnDisable, unlike Unity,
		/// where enabled is a property whose change calls them.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly MonoBehaviour runner;
		internal object waiting;
		internal int resume_frame;
		internal float until;
		internal bool done;
		internal Coroutine(MonoBehaviour runner, IEnumerator routine) { this.runner = runner; stack.Push(routine); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			coroutines.Add(c);
			Host.Step(c);
			return c;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		internal override void ResetForCopy() { awoken = false; started = false; coroutines = new List<Coroutine>(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active_self = true;
		internal bool keep_on_load;
		internal bool is_prefab;
		/// <summary>
		/// A plain field that takes any string, unlike Unity, whose tag setter throws for a tag
		/// that is not defined.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Host.Register(this);
		}
		internal GameObject(string name, bool bare) { this.name = name; }

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active_self; } }
		internal bool activeInHierarchy
		{
			get { return active_self && !is_prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active_self == value) return;
			active_self = value;
			if (value) Host.Wake(this);
			else foreach (Transform t in transform.SelfAndDescendants())
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>()) mb.coroutines.Clear();
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(need.m_Type0) == null) AddComponent(need.m_Type0);
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Host.Awake(mb);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Calls the named method on every script of this object that has it.</summary>
		public void SendMessage(string method_name, object value = null)
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
				Host.Call(mb, method_name, value);
		}

		/// <summary>
		/// Compares the whole string with each object's name, so a path such as "a/b" matches only
		/// an object literally named that, unlike Unity, which walks the hierarchy for a name
		/// containing '/'.
		/// </summary>
		public static GameObject Find(string name) { return Host.Objects().FirstOrDefault(g => g.name == name); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that no object has gives null here, while Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Host.Objects().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Objects().Where(g => g.tag == tag).ToArray(); }
	}

	public sealed class Transform : Component
	{
		Transform parent_transform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parent_transform; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				if (parent_transform != null) parent_transform.children.Remove(this);
				parent_transform = value;
				if (value != null) value.children.Add(this);
				position = p; rotation = r;
			}
		}
		internal Transform root { get { return parent_transform == null ? this : parent_transform.root; } }
		public Transform GetChild(int index) { return children[index]; }

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToList())
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}

		/// <summary>Finds a child by name, or a descendant by a path of names such as "a/b".</summary>
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		internal Vector3 lossyScale
		{
			get { return parent_transform == null ? localScale : Vector3.Scale(parent_transform.lossyScale, localScale); }
		}
		public Vector3 position
		{
			get { return parent_transform == null ? localPosition : parent_transform.TransformPoint(localPosition); }
			set { localPosition = parent_transform == null ? value : parent_transform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parent_transform == null ? localRotation : parent_transform.rotation * localRotation; }
			set { value = value.normalized; localRotation = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * value; }
		}
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}

		public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Translate(Vector3 move) { position += rotation * move; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menu_name) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type type) { m_Type0 = type; }
	}
}
