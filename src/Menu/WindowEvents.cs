/*
 * Small hooks for a menu window: one deactivates its own object, and one sends a named focus
 * message, default SetFocus, to a chosen target.
 */
using UnityEngine;

namespace Menu {
	public class WindowEvents : MonoBehaviour {

		// disable while still menu is open
		public void DisableSelf() {
			gameObject.SetActive(false);
		}

		[SerializeField]
		private GameObject focusTarget;
		[SerializeField]
		private string focusMessage = "SetFocus";

		public void ForceFocus() {
			if (focusTarget != null) {
				focusTarget.SendMessage(focusMessage);
			}
		}
	}
}
