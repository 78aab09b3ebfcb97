// Plain stand-in for the Unity engine: 2D colliders and overlap queries (bounds only, no simulation).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;

		/// <summary>
		/// An unknown name is appended and its new index returned here, while Unity returns -1 for
		/// a layer that is not defined.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (!names.Contains(layerName)) names.Add(layerName);
			return names.IndexOf(layerName);
		}
		public static int GetMask(params string[] layerNames) { return layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n)); }
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct ContactFilter2D
	{
		public bool useLayerMask;
		public LayerMask layerMask;
		public void SetLayerMask(LayerMask mask) { layerMask = mask; useLayerMask = true; }
	}

	public struct ColliderDistance2D
	{
		public float distance;
		public Vector2 normal, pointA, pointB;
		public bool isOverlapped { get { return distance < 0f; } }
	}

	public class Collider2D : Behaviour
	{
		/// <summary>
		/// Distance is taken between the axis-aligned bounds of both colliders, so circles,
		/// capsules, polygons and rotated shapes act as boxes here, unlike Unity, which measures
		/// the true shapes.
		/// </summary>
		public ColliderDistance2D Distance(Collider2D other)
		{
			Bounds a = bounds, b = other.bounds;
			Vector3 d = b.center - a.center;
			float gapX = Mathf.Abs(d.x) - a.extents.x - b.extents.x, gapY = Mathf.Abs(d.y) - a.extents.y - b.extents.y;
			bool alongX = gapX > gapY;
			Vector2 n = alongX ? new Vector2(d.x < 0 ? -1 : 1, 0) : new Vector2(0, d.y < 0 ? -1 : 1);
			return new ColliderDistance2D { distance = Mathf.Max(gapX, gapY), normal = n, pointA = a.ClosestPoint(b.center), pointB = b.ClosestPoint(a.center) };
		}

		public Vector2 offset;
		public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); } }
		public virtual bool OverlapPoint(Vector2 point) { return bounds.Contains(new Vector3(point.x, point.y, bounds.center.z)); }
		public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results) { return Physics2D.OverlapCollider(this, contactFilter, results); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Vector3.Scale(size, transform.lossyScale)); } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		/// <summary>
		/// With the inherited OverlapPoint, a point in a corner of this square counts as inside,
		/// where Unity tests the circle itself.
		/// </summary>
		public override Bounds bounds { get { float r = radius * Mathf.Abs(transform.lossyScale.x); return new Bounds(transform.TransformPoint(offset), new Vector3(r * 2, r * 2)); } }
	}

	public class CapsuleCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Vector3.Scale(size, transform.lossyScale)); } }
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];

		Vector2[] World() { return points.Select(p => (Vector2)transform.TransformPoint(p + offset)).ToArray(); }
		public override Bounds bounds
		{
			get
			{
				Vector2[] w = World();
				if (w.Length == 0) return base.bounds;
				Bounds b = new Bounds(w[0], Vector3.zero);
				foreach (Vector2 p in w) b.Encapsulate(new Vector3(p.x, p.y, b.center.z));
				b.center = new Vector3(b.center.x, b.center.y, transform.position.z);
				return b;
			}
		}
		public override bool OverlapPoint(Vector2 point)
		{
			Vector2[] w = World();
			bool inside = false;
			for (int i = 0, j = w.Length - 1; i < w.Length; j = i++)
				if ((w[i].y > point.y) != (w[j].y > point.y) && point.x < (w[j].x - w[i].x) * (point.y - w[i].y) / (w[j].y - w[i].y) + w[i].x)
					inside = !inside;
			return inside;
		}
	}

	public static class Physics2D
	{
		public static int OverlapCollider(Collider2D collider, ContactFilter2D contactFilter, Collider2D[] results)
		{
			Bounds a = collider.bounds;
			int n = 0;
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				if (n >= results.Length) break;
				if (c == collider || !c.enabled || contactFilter.useLayerMask && (contactFilter.layerMask.value & 1 << c.gameObject.layer) == 0) continue;
				Bounds b = c.bounds;
				// Only bounds are compared and the filter applies nothing but its layer mask here,
				// while Unity tests the real shapes and also honours the filter's other settings.
				if (a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y) results[n++] = c;
			}
			return n;
		}
	}
}
