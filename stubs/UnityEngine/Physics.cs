// Stand-in for the Unity engine (not rebuilt here): plain physics with axis-aligned bounds for
// colliders, raycasts, character moves, rigidbodies under gravity and ignored pairs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center = Vector3.zero;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (t.gameObject.rigidbody) return t.gameObject.rigidbody; return null; }
		}

		protected virtual Vector3 HalfSize { get { return Vector3.zero; } }

		/// <summary>World bounds as a minimum and maximum corner; rotation is left out.</summary>
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			Vector3 c = transform.position + Vector3.Scale(center, transform.lossyScale);
			Vector3 h = Vector3.Scale(HalfSize, s);
			min = c - h; max = c + h;
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		protected override Vector3 HalfSize { get { return size * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// A sphere is bounded here as the box around it, so that box's corners collide and catch
		/// rays, unlike Unity, which tests the true sphere.
		/// </summary>
		protected override Vector3 HalfSize { get { return new Vector3(radius, radius, radius); } }
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public Vector3 moveDirection { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Vector3 point { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		/// <summary>
		/// The controller is treated here as a box of radius by half height rather than Unity's
		/// capsule, and it has no step offset or slope limit.
		/// </summary>
		protected override Vector3 HalfSize { get { return new Vector3(radius, Math.Max(height * 0.5f, radius), radius); } }

		/// <summary>Moves by motion, stopping at solid colliders, and reports what it touched.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			CollisionFlags flags = Physics.Sweep(this, motion, hits);
			isGrounded = (flags & CollisionFlags.Below) != 0;
			collisionFlags = flags;
			foreach (ControllerColliderHit hit in hits)
				if (!destroyed) gameObject.SendMessage("OnControllerColliderHit", hit);
			return flags;
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationZ = 64, FreezePosition = 14,
		FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public bool isKinematic;
		public RigidbodyConstraints constraints = RigidbodyConstraints.None;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		const float skin = 1e-4f;

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add((a, b)); ignored.Add((b, a)); }
		internal static bool Ignored(Collider a, Collider b) { return ignored.Contains((a, b)); }

		internal static IEnumerable<Collider> All() { return Host.Find(typeof(Collider)).Cast<Collider>().Where(c => c.Live); }

		/// <summary>The nearest collider along the ray within max_distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float max_distance)
		{
			hit = new RaycastHit();
			float best = max_distance;
			foreach (Collider c in All())
			{
				c.Bounds(out Vector3 min, out Vector3 max);
				// near starts at 0, so a collider that holds the ray's origin is hit at distance
				// 0, whereas Unity's raycasts do not detect a collider the origin is inside.
				float near = 0, far = best;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (Math.Abs(d) < 1e-8f) { miss = o < min[i] || o > max[i]; continue; }
					float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (miss || near > best || (hit.collider != null && near == best)) continue;
				best = near;
				hit.collider = c; hit.distance = near; hit.point = ray.origin + ray.direction * near;
			}
			return hit.collider != null;
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			a.Bounds(out Vector3 a_min, out Vector3 a_max);
			b.Bounds(out Vector3 b_min, out Vector3 b_max);
			for (int i = 0; i < 3; i++)
				if (a_max[i] <= b_min[i] + skin || b_max[i] <= a_min[i] + skin) return false;
			return true;
		}

		static bool Solid(Collider mover, Collider other)
		{
			for (Transform t = other.transform; t != null; t = t.parent)
				if (t == mover.transform) return false;
			return !other.isTrigger && !Ignored(mover, other);
		}

		/// <summary>
		/// Moves a collider's object by motion one axis at a time (y, x, then z), stopping it
		/// against solid colliders it does not already overlap.
		/// </summary>
		internal static CollisionFlags Sweep(Collider mover, Vector3 motion, List<ControllerColliderHit> hits)
		{
			CollisionFlags flags = CollisionFlags.None;
			List<Collider> others = All().Where(o => Solid(mover, o)).ToList();
			foreach (int axis in new[] { 1, 0, 2 })
			{
				float d = motion[axis];
				if (d == 0) continue;
				mover.Bounds(out Vector3 min, out Vector3 max);
				Collider blocker = null;
				foreach (Collider o in others)
				{
					if (Overlap(mover, o)) continue;
					o.Bounds(out Vector3 o_min, out Vector3 o_max);
					bool across = true;
					for (int i = 0; i < 3; i++)
						if (i != axis && (max[i] <= o_min[i] + skin || o_max[i] <= min[i] + skin)) across = false;
					if (!across) continue;
					float gap = d > 0 ? o_min[axis] - max[axis] : o_max[axis] - min[axis];
					if (d > 0 ? (gap > -skin && gap < d) : (gap < skin && gap > d)) { d = gap; blocker = o; }
				}
				Vector3 step = Vector3.zero;
				step[axis] = d;
				mover.transform.position += step;
				if (blocker == null) continue;
				Vector3 normal = Vector3.zero;
				normal[axis] = motion[axis] > 0 ? -1 : 1;
				flags |= axis == 1 ? (motion[axis] < 0 ? CollisionFlags.Below : CollisionFlags.Above) : CollisionFlags.Sides;
				hits?.Add(new ControllerColliderHit { collider = blocker, moveDirection = motion.normalized, normal = normal, point = mover.transform.position });
			}
			return flags;
		}

		/// <summary>Moves every non-kinematic rigidbody by its velocity under gravity.</summary>
		internal static void Simulate(float dt)
		{
			// Only velocity, gravity and position freezes act here; mass, drag, forces and
			// rotation are not simulated, unlike Unity's rigidbodies.
			foreach (Rigidbody body in Host.Find(typeof(Rigidbody)).Cast<Rigidbody>().ToList())
			{
				Collider own = body.gameObject.collider;
				if (body.isKinematic || body.destroyed) continue;
				body.velocity += gravity * dt;
				int frozen = (int)body.constraints;
				for (int i = 0; i < 3; i++)
					if ((frozen & (2 << i)) != 0) { Vector3 v = body.velocity; v[i] = 0; body.velocity = v; }
				Vector3 motion = body.velocity * dt;
				if (own == null || !own.Live || own.isTrigger) { body.transform.position += motion; continue; }
				Vector3 before = body.transform.position;
				Sweep(own, motion, null);
				Vector3 moved = body.transform.position - before;
				for (int i = 0; i < 3; i++)
					if (Math.Abs(moved[i] - motion[i]) > skin) { Vector3 v = body.velocity; v[i] = 0; body.velocity = v; }
			}
		}
	}
}
