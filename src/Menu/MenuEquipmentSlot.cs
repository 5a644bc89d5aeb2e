/*
 * Shows the icon of whatever is equipped in the inspector-set slot, reading PlayerEquipment and
 * InventoryInterface from the shared inventory object. An empty slot makes the image fully
 * transparent.
 */
using Equipment;
using UnityEngine;
using UnityEngine.UI;

namespace Menu {
	public class MenuEquipmentSlot : MonoBehaviour {
		private PlayerEquipment equip;
		private InventoryInterface inv;
		[SerializeField] private Slot slot;
		private Image img;

		private void Awake() {
			equip = GameObjectExt.FindClone("_Shared/InventoryApi").GetComponent<PlayerEquipment>();
			inv = GameObjectExt.FindClone("_Shared/InventoryApi").GetComponent<InventoryInterface>();
			img = transform.Find("Image").GetComponent<Image>();
			UpdateSlot();
		}

		/// <summary>
		/// Re-run after slot changes, as ModalEquipmentController.UpdateStats does.
		/// </summary>
		public void UpdateSlot() {
			InventoryItem instance = equip.GetSlot(slot);
			Color c = img.color;
			if (instance != null) {
				img.sprite = inv.GetImage(instance);
				c.a = 255;
			} else {
				c.a = 0;
			}
			img.color = c;
		}
	}
}
