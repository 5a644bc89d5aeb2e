// Stand-in for Unity's UnityEngine.RectTransform: the transform of a UI element, holding its size;
// the anchors sit together at the centre, so the rect is sizeDelta around the pivot at the centre.
using System;

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal,
			Vertical
		}

		Vector2 m_SizeDelta = new Vector2(100f, 100f);

		public RectTransform()
		{
		}

		public Vector2 sizeDelta {
			get { return m_SizeDelta; }
			set {
				if (value.x == m_SizeDelta.x && value.y == m_SizeDelta.y) {
					return;
				}
				m_SizeDelta = value;
				DimensionsChanged();
			}
		}

		public Rect rect {
			get { return new Rect(-m_SizeDelta.x * 0.5f, -m_SizeDelta.y * 0.5f, m_SizeDelta.x, m_SizeDelta.y); }
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			Vector2 value = m_SizeDelta;
			if (axis == Axis.Horizontal) {
				value.x = size;
			} else {
				value.y = size;
			}
			sizeDelta = value;
		}

		// The scripts of an active element hear that its size changed.
		void DimensionsChanged()
		{
			if (!gameObject.activeInHierarchy) {
				return;
			}
			foreach (Component c in gameObject.components.ToArray()) {
				if (c.awoken && !c.destroyed) {
					Messages.Call(c, "OnRectTransformDimensionsChange");
				}
			}
		}
	}

	[Flags]
	public enum DrivenTransformProperties
	{
		SizeDeltaX = 4096,
		SizeDeltaY = 8192
	}

	// Marks values as driven by a layout controller so the editor locks them; nothing at run time.
	public struct DrivenRectTransformTracker
	{
		public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties)
		{
		}

		public void Clear()
		{
		}
	}
}
