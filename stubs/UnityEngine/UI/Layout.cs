// Stand-in for Unity's UnityEngine.UI layout: controllers that size rects, and the rebuild that
// runs them. A rebuild runs at once when marked (not at the next canvas update); marks made while
// it runs are dropped. The preferred size of a rect is the sum of its active children's along the
// axis (as a layout group stacks them), or its own size when it has none; its minimum is 0 then.
namespace UnityEngine.UI
{
	public interface ILayoutController
	{
		void SetLayoutHorizontal();
		void SetLayoutVertical();
	}

	public interface ILayoutSelfController : ILayoutController
	{
	}

	public static class LayoutRebuilder
	{
		static bool s_Rebuilding;

		// The controllers of the active, enabled scripts under the rect: all horizontal, then all vertical.
		public static void MarkLayoutForRebuild(RectTransform rect)
		{
			if (s_Rebuilding || rect == null || !rect.gameObject.activeInHierarchy) {
				return;
			}
			s_Rebuilding = true;
			try {
				ILayoutController[] controllers = rect.GetComponentsInChildren<ILayoutController>();
				foreach (ILayoutController controller in controllers) {
					if (Runs(controller)) {
						controller.SetLayoutHorizontal();
					}
				}
				foreach (ILayoutController controller in controllers) {
					if (Runs(controller)) {
						controller.SetLayoutVertical();
					}
				}
			} finally {
				s_Rebuilding = false;
			}
		}

		static bool Runs(ILayoutController controller)
		{
			Behaviour behaviour = controller as Behaviour;
			return behaviour == null || behaviour.isActiveAndEnabled;
		}
	}

	public static class LayoutUtility
	{
		public static float GetMinSize(RectTransform rect, int axis)
		{
			return Size(rect, axis, false);
		}

		public static float GetPreferredSize(RectTransform rect, int axis)
		{
			return Size(rect, axis, true);
		}

		static float Size(RectTransform rect, int axis, bool preferred)
		{
			float sum = 0f;
			bool any = false;
			foreach (Transform child in rect.children) {
				RectTransform childRect = child as RectTransform;
				if (childRect != null && childRect.gameObject.activeInHierarchy) {
					sum += Size(childRect, axis, preferred);
					any = true;
				}
			}
			if (any || !preferred) {
				return sum;
			}
			return axis == 0 ? rect.sizeDelta.x : rect.sizeDelta.y;
		}
	}
}
