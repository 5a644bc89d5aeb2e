// Stand-in for Unity's UnityEngine.Input: the host holds axes, buttons, keys and the mouse; a
// press is "down" in the first frame it is held and "up" in the first frame after.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<object> held = new HashSet<object>();
		static HashSet<object> heldLastFrame = new HashSet<object>();
		static HashSet<object> heldThisFrame = new HashSet<object>();

		public static Vector3 mousePosition;

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		// A button by name, a KeyCode, or a mouse button by number.
		public static void SetHeld(object button, bool down)
		{
			if (down) {
				held.Add(button);
			} else {
				held.Remove(button);
			}
		}

		internal static void NextFrame()
		{
			heldLastFrame = heldThisFrame;
			heldThisFrame = new HashSet<object>(held);
		}

		// A new session holds nothing.
		internal static void Reset()
		{
			axes.Clear();
			held.Clear();
			heldLastFrame.Clear();
			heldThisFrame.Clear();
			mousePosition = Vector3.zero;
		}

		static bool Down(object button)
		{
			return heldThisFrame.Contains(button) && !heldLastFrame.Contains(button);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return Down(buttonName);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return heldLastFrame.Contains(buttonName) && !heldThisFrame.Contains(buttonName);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Down(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return Down(button);
		}

		public static bool anyKeyDown {
			get {
				foreach (object button in heldThisFrame) {
					if (!heldLastFrame.Contains(button)) {
						return true;
					}
				}
				return false;
			}
		}
	}

	public enum KeyCode
	{
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		A = 97,
		D = 100,
		S = 115,
		W = 119
	}
}
