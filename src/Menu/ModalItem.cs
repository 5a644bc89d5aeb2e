/*
 * One row of the equipment picker. It shows a piece's name and upgrade level, forwards hover to
 * the parent ModalEquipmentController for details, and equips the piece on click. The equipped
 * marker is a child graphic, kept exclusive among sibling rows.
 */
using System.Collections.Generic;
using System.Linq;
using Equipment;
using UnityEngine;
using UnityEngine.UI;

namespace Menu {
	public class ModalItem : MonoBehaviour {
		private ModalEquipmentController statsController;
		
		[HideInInspector] public EquipmentDetails equipDetails;
		private GameObject equipGraphic;
		private PlayerEquipment equipApi;
		private Slot slot;

		private void Awake() {
			equipGraphic = transform.Find("Equipped").gameObject;
			equipApi = GameObjectExt.FindClone("_Shared/InventoryApi").GetComponent<PlayerEquipment>();
		}

		private void Start() {
			// Looked up in Start so that the parent set after Instantiate is already in place.
			statsController = transform.parent.GetComponent<ModalEquipmentController>();
		}
		
		public void Setup(string name, EquipmentDetails details, Slot slot, bool active) {
			equipDetails = details;
			this.slot = slot;
			transform.Find("Title").GetComponent<Text>().text = name;
			if (details.upgradeLv > 0)
				transform.Find("Lv").GetComponent<Text>().text = "+" + details.upgradeLv;
			else
				transform.Find("Lv").gameObject.SetActive(false);
			equipGraphic.SetActive(active);
		}

		public void ShowStats() {
			statsController.DisplayInfo(equipDetails);
		}

		public void EquipItem() {
			equipped = true;
			// The piece's GameObject name is passed as the instance id.
			equipApi.SetSlot(slot, equipDetails.name);
			transform.parent.SendMessage("UpdateStats");
		}

		public bool equipped {
			get { return equipGraphic.activeInHierarchy; }
			set {
				if (value) {
					// Siblings are set to false, which does not recurse further.
					List<ModalItem> items = transform.parent.GetComponentsInChildren<ModalItem>().ToList();
					for (int i = 0, len = items.Count(); i < len; i++) {
						if (items[i] == this) continue;
						items[i].equipped = false;
					}
				}
				equipGraphic.SetActive(value);
			}
		}
	}
}
