// Stand-in for Unity's physics: every collider is a box lined up with the world axes; rays meet
// the nearest box they enter; rigidbodies move by their velocity and tell both objects'
// scripts OnCollisionEnter when their box starts to overlap another.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		internal virtual Vector3 Size { get { return Vector3.one; } }

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
			Vector3 half = Vector3.Scale(new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)), Size) / 2;
			min = c - half;
			max = c + half;
		}
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Size { get { return size; } }
	}

	public class CharacterController : Collider
	{
		public float height = 2, radius = 0.5f;
		/// <summary>
		/// Unity's CharacterController is a capsule. Here it is the box around that capsule, so
		/// rays and overlaps near the box's corners hit where Unity's would miss.
		/// </summary>
		internal override Vector3 Size { get { return new Vector3(radius * 2, height, radius * 2); } }
	}

	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool useGravity = true;
		public Vector3 velocity;
		public RigidbodyConstraints constraints;

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
		}
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		// A force acts for one frame: it changes the velocity by force / mass * deltaTime.
		public void AddForce(Vector3 force) { velocity += force / mass * Time.deltaTime; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		// Moves there at once, whatever the constraints say.
		public void MovePosition(Vector3 position) { transform.position = position; }

		internal override Component CopyComponent()
		{
			var copy = (Rigidbody)base.CopyComponent();
			copy.velocity = Vector3.zero;
			return copy;
		}

		/// <summary>
		/// Unlike Unity, contacts are never resolved: the body moves by velocity * dt even into
		/// another collider, which is only told through OnCollisionEnter. Rotation is never
		/// integrated, so the FreezeRotation flags change nothing.
		/// </summary>
		internal void Step(float dt)
		{
			if (useGravity)
				velocity.y -= 9.81f * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			transform.position += velocity * dt;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }

		// The nearest box that the ray enters; a box that holds the ray's start is passed over.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider box in Colliders())
			{
				Vector3 min, max;
				box.Bounds(out min, out max);
				float enter = float.MinValue, exit = float.MaxValue;
				int axis = 0;
				for (int i = 0; i < 3; i++)
				{
					float o = Axis(origin, i), v = Axis(d, i), lo = Axis(min, i), hi = Axis(max, i);
					if (Mathf.Abs(v) < 1e-8f)
					{
						if (o < lo || o > hi) { enter = float.MaxValue; break; }
						continue;
					}
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > enter) { enter = t1; axis = i; }
					if (t2 < exit) exit = t2;
				}
				if (enter <= 0 || enter > exit || enter >= best)
					continue;
				best = enter;
				var normal = new float[3];
				normal[axis] = Axis(d, axis) > 0 ? -1 : 1;
				hitInfo = new RaycastHit { point = origin + d * enter, normal = new Vector3(normal[0], normal[1], normal[2]), collider = box };
			}
			return hitInfo.collider != null;
		}

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		static List<Collider> Colliders()
		{
			return Engine.objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live).ToList();
		}
		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin, amax, bmin, bmax;
			a.Bounds(out amin, out amax);
			b.Bounds(out bmin, out bmax);
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		internal static void Step(float dt)
		{
			List<Rigidbody> bodies = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).Where(b => !b.destroyed).ToList();
			foreach (Rigidbody body in bodies)
				body.Step(dt);
			List<Collider> boxes = Colliders();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider a in boxes.Where(c => c.rigidbody))
				foreach (Collider b in boxes)
				{
					if (a.gameObject == b.gameObject || !Overlap(a, b))
						continue;
					var pair = a.GetHashCode() < b.GetHashCode() ? new KeyValuePair<Collider, Collider>(a, b) : new KeyValuePair<Collider, Collider>(b, a);
					if (now.Add(pair) && !touching.Contains(pair))
					{
						a.gameObject.Collide(b.gameObject);
						b.gameObject.Collide(a.gameObject);
					}
				}
			touching = now;
		}
	}
}
