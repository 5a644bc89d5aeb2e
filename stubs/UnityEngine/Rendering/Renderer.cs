// Stand-in for Unity's renderers, sprites, materials and textures: they hold their values;
// nothing is drawn. A sprite's bounds come from the rect and pixels per unit it was made with.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool m_Enabled = true;
		[NonSerialized] Material m_Material;

		public int sortingLayerID;
		public int sortingOrder;

		public bool enabled {
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		// The renderer's own material, made the first time it is asked for.
		public Material material {
			get {
				if (m_Material == null) {
					m_Material = new Material();
				}
				return m_Material;
			}
		}

		// World bounds of what is drawn: a point at the object for a renderer without a shape.
		public virtual Bounds bounds {
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		// The sprite's bounds placed by the transform (scale and position; rotation is left out).
		public override Bounds bounds {
			get {
				if (sprite == null) {
					return base.bounds;
				}
				Bounds local = sprite.bounds;
				Vector3 scale = transform.lossyScale;
				Vector3 size = local.size;
				size = new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), Mathf.Abs(size.z * scale.z));
				return new Bounds(transform.TransformPoint(local.center), size);
			}
		}
	}

	public class Sprite : Object
	{
		Bounds m_Bounds;

		internal Sprite()
		{
		}

		public Bounds bounds {
			get { return m_Bounds; }
		}

		// The pivot is in parts of the rect: (0.5, 0.5) is its centre.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite sprite = new Sprite();
			Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
			Vector3 center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f);
			sprite.m_Bounds = new Bounds(center, size);
			return sprite;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;

		internal Material()
		{
		}
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
		}
	}
}
