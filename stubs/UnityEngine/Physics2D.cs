// Stand-in for the Unity engine's 2D colliders (Collider2D, CircleCollider2D): a box the size of the
// object's sprite bounds, or a circle; the engine stand-in tests them for triggers and the pointer.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		/// <summary>The sprite's world box; an object with no sprite gets a box of its scale.</summary>
		internal Bounds box
		{
			get
			{
				Renderer r = GetComponent<Renderer>();
				Bounds b = r ? r.bounds : new Bounds(transform.position, Vector3.zero);
				if (b.size == Vector3.zero) b.size = transform.lossyScale;
				return b;
			}
		}

		public virtual bool OverlapPoint(Vector2 point)
		{
			Bounds b = box;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}

		internal virtual bool Overlaps(Collider2D other)
		{
			if (other is CircleCollider2D) return other.Overlaps(this);
			Bounds a = box, b = other.box;
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }

		public override bool OverlapPoint(Vector2 point) { return Distance(point) <= worldRadius; }

		float Distance(Vector2 p) { Vector3 c = transform.position; return Vector3.Distance(new Vector3(p.x, p.y, 0), new Vector3(c.x, c.y, 0)); }

		internal override bool Overlaps(Collider2D other)
		{
			if (other is CircleCollider2D c) return Distance(c.transform.position) <= worldRadius + c.worldRadius;
			Bounds b = other.box;
			Vector3 p = transform.position;
			var nearest = new Vector2(Mathf.Max(b.min.x, Mathf.Min(p.x, b.max.x)), Mathf.Max(b.min.y, Mathf.Min(p.y, b.max.y)));
			return Distance(nearest) <= worldRadius;
		}
	}
}
