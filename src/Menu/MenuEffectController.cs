/*
 * Lists the player's active equipment effects as text lines under this transform. The list is
 * rebuilt on Awake and on each UpdateStats call.
 */
using Equipment;
using UnityEngine;
using UnityEngine.UI;

namespace Menu {
	public class MenuEffectController : MonoBehaviour {
		[SerializeField]
		[Tooltip("Prefab used to inject text elements as children from effect descriptions")]
		private GameObject effectPrefab;

		private void Awake() {
			UpdateStats();
		}

		public void UpdateStats() {
			// Only children whose name contains "Effect" are cleared, so other children survive
			// the rebuild.
			foreach (Transform child in transform) {
				if (child.name.Contains("Effect"))
					Destroy(child.gameObject);
			}
			foreach (EquipmentEffect effect in PlayerEquipment.current.GetAllEffects()) {
				if (!effect.gameObject.activeInHierarchy) continue;
				GameObject statInst = (GameObject)Instantiate(effectPrefab);
				Text textElm = statInst.GetComponent<Text>();
				textElm.text = effect.displayName + ": " + effect.GetDescription();
				textElm.transform.SetParent(transform);
				// Reset because SetParent keeps world scale.
				textElm.transform.localScale = Vector3.one;
			}
		}
	}
}
