// Stand-in for the Unity engine's 2D physics queries: colliders are boxes (their sprite's bounds), no bodies move.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		// A collider takes its sprite renderer's bounds; without one, a unit box scaled with the object.
		internal Bounds box {
			get {
				SpriteRenderer r = GetComponent<SpriteRenderer>();
				return r != null ? r.bounds : new Bounds(transform.position, transform.lossyScale);
			}
		}
	}

	public class BoxCollider2D : Collider2D { }
	public class PolygonCollider2D : Collider2D { }

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform => collider.transform;
	}

	public static class Physics2D
	{
		static IEnumerable<Collider2D> Colliders(int layerMask) =>
			Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0);

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
			Colliders(layerMask).Where(c => {
				Bounds b = c.box;
				float dx = Math.Max(Math.Abs(point.x - b.center.x) - b.extents.x, 0), dy = Math.Max(Math.Abs(point.y - b.center.y) - b.extents.y, 0);
				return dx * dx + dy * dy <= radius * radius;
			}).ToArray();

		/// <summary>An unbounded ray; hits come nearest first, a collider holding the origin at 0.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			List<(float, Collider2D)> hits = new List<(float, Collider2D)>();
			foreach (Collider2D c in Colliders(-1)) {
				Bounds b = c.box;
				float near = 0, far = float.PositiveInfinity;
				if (Slab(origin.x, direction.x / length, b.center.x, b.extents.x, ref near, ref far)
					&& Slab(origin.y, direction.y / length, b.center.y, b.extents.y, ref near, ref far)) hits.Add((near, c));
			}
			return hits.OrderBy(h => h.Item1).Select(h => new RaycastHit2D { collider = h.Item2 }).ToArray();
		}

		static bool Slab(float origin, float direction, float center, float extent, ref float near, ref float far)
		{
			if (Math.Abs(direction) < 1e-6f) return Math.Abs(origin - center) <= extent;
			float t1 = (center - extent - origin) / direction, t2 = (center + extent - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}
}
