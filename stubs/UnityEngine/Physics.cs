// Stand-in for Unity's physics types (Collider, Collider2D, BoxCollider2D, Rigidbody, Collision, Physics,
// Physics2D, RaycastHit): no physics engine. Hit tests are plain box tests against the enabled colliders of
// active objects (a Collider is a unit box scaled by its transform), so they hit only what a scene placed.
using System.Collections.Generic;

namespace UnityEngine
{
	[System.Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position + (Vector3)Vector2.Scale(offset, transform.lossyScale), Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public override Bounds bounds
		{
			get { Bounds b = base.bounds; b.size = Collider.Abs(Vector2.Scale(size, transform.lossyScale)); return b; }
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public RigidbodyConstraints constraints { get; set; }
	}

	public class Collision { public GameObject gameObject { get; set; } }
	public class Collision2D { public GameObject gameObject { get; set; } }

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			// Unlike Unity, whose default layer mask skips colliders on the Ignore Raycast layer,
			// this stub tests every enabled collider on an active object, whatever its layer.
			foreach (var c in Object.FindObjectsOfType<Collider>())
			{
				float d;
				if (c.enabled && c.gameObject.activeInHierarchy && Enter(ray, c.bounds, out d) && d <= maxDistance && d < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		// Slab test: distance along the ray to where it enters the box.
		static bool Enter(Ray ray, Bounds b, out float enter)
		{
			// near starts at 0, so a ray whose origin is inside a box hits it at distance 0,
			// whereas Unity's Raycast does not report a collider that contains the ray's origin.
			float near = 0f, far = float.PositiveInfinity;
			Vector3 o = ray.origin, dir = ray.direction, mn = b.min, mx = b.max;
			enter = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(dir[i]) < 1E-08f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
				float t1 = (mn[i] - o[i]) / dir[i], t2 = (mx[i] - o[i]) / dir[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2)); far = Mathf.Min(far, Mathf.Max(t1, t2));
				if (near > far) return false;
			}
			enter = near;
			return true;
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			foreach (var c in Object.FindObjectsOfType<Collider2D>())
			{
				if (!c.isActiveAndEnabled) continue;
				Bounds b = c.bounds;
				if (point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y) return c;
			}
			return null;
		}
	}
}
