// Stand-in for Unity's 2D colliders: box, circle and edge shapes give axis-aligned world bounds
// from their transform, which the plain Physics2D tests use; an edge also gives its segments.
using System;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public Bounds bounds {
			get { return WorldBounds(); }
		}

		// The Rigidbody2D on this object or the nearest parent.
		internal Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.m_Parent) {
					Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
					if (body != null) {
						return body;
					}
				}
				return null;
			}
		}

		internal virtual Bounds WorldBounds()
		{
			return Enclose(new Vector2[] { offset });
		}

		// The world points of an edge's segments; other shapes are tested by their bounds.
		internal virtual Vector2[] WorldPoints()
		{
			return null;
		}

		// How far the shape reaches from its centre along a unit axis.
		internal virtual float Extent(Vector2 axis)
		{
			Vector3 size = bounds.size;
			return (Mathf.Abs(size.x * axis.x) + Mathf.Abs(size.y * axis.y)) * 0.5f;
		}

		// The world box around local points of the shape.
		internal Bounds Enclose(Vector2[] points)
		{
			Vector3 min = Vector3.zero;
			Vector3 max = Vector3.zero;
			for (int i = 0; i < points.Length; i++) {
				Vector3 p = transform.TransformPoint(points[i]);
				min = i == 0 ? p : Vector3.Min(min, p);
				max = i == 0 ? p : Vector3.Max(max, p);
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		// The Unity 4 name of the offset.
		public Vector2 center {
			get { return offset; }
			set { offset = value; }
		}

		internal override Bounds WorldBounds()
		{
			Vector2 h = size * 0.5f;
			return Enclose(new Vector2[] {
				offset + new Vector2(-h.x, -h.y), offset + new Vector2(h.x, -h.y),
				offset + new Vector2(h.x, h.y), offset + new Vector2(-h.x, h.y)
			});
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		// The radius grows with the larger of the x and y scales.
		internal override Bounds WorldBounds()
		{
			Vector3 scale = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
			return new Bounds(transform.TransformPoint(offset), new Vector3(r * 2f, r * 2f, 0f));
		}

		internal override float Extent(Vector2 axis)
		{
			return bounds.size.x * 0.5f;
		}
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[] { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

		internal override Bounds WorldBounds()
		{
			Vector2[] local = new Vector2[points.Length];
			for (int i = 0; i < points.Length; i++) {
				local[i] = points[i] + offset;
			}
			return Enclose(local);
		}

		internal override Vector2[] WorldPoints()
		{
			Vector2[] world = new Vector2[points.Length];
			for (int i = 0; i < points.Length; i++) {
				world[i] = transform.TransformPoint(points[i] + offset);
			}
			return world;
		}
	}
}
