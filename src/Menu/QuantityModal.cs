/*
 * Slider popup for picking how many of an item to take. Show sets the slider's top value and
 * reveals it at 1. Accept passes the truncated slider value to acceptQuantity before hiding.
 * Cancel hides without calling it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Menu {
	public class QuantityModal : MonoBehaviour {
		[SerializeField] Text quantityOutput;
		[SerializeField] Text maxOutput;
		[SerializeField] Slider slider;
		private string itemId;
		public delegate void QuantityDelegate(int quantity);
		public QuantityDelegate acceptQuantity;

		void OnBecomeVisible() {
			slider.value = 1f;
		}

		public void SyncQuantity() {
			SetQuantity(slider.value);
		}

		public void SetQuantity(float val) {
			quantityOutput.text = val.ToString();
		}

		public void Show(string itemId, int max) {
			this.itemId = itemId;
			slider.maxValue = max;
			maxOutput.text = max.ToString();
			slider.value = 1f;
			gameObject.SetActive(true);
		}

		public void Accept() { 
			if (acceptQuantity != null)
				acceptQuantity((int)slider.value);
			gameObject.SetActive(false);
		}

		public void Cancel() {
			gameObject.SetActive(false);
		}
	}
}
