using UnityEngine;
using UnityEngine.UI;

namespace Menu {
	/// <summary>
	/// Resets gallery scroll position on content changes / filters.
	/// </summary>
	public class ScrollbarManager : MonoBehaviour {
		[SerializeField] private Scrollbar scrollbar;

		/// <summary>
		/// 1 scrolls to the top, 0 to the bottom.
		/// </summary>
		public void ForceScroll(float value) {
			scrollbar.value = value;
		}
	}
}
