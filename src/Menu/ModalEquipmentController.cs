/*
 * Runs the equipment picker. It lists owned instances for a slot as ModalItem rows and shows the
 * stats and effects of a chosen piece in a side panel. After equipping, it refreshes the slot
 * icons, stat lines and effect lines it references. ModalItem rows reach UpdateStats through
 * SendMessage on this transform.
 */
using System.Collections.Generic;
using Equipment;
using UnityEngine;
using UnityEngine.UI;

namespace Menu {
	public class ModalEquipmentController : MonoBehaviour {
		private PlayerEquipment equip;
		[SerializeField] private GameObject itemPrefab;
		[SerializeField] private GameObject statPrefab;
		[SerializeField] private GameObject effectPrefab;
		[Tooltip("Stat details of the currently hovered item will be output here")]
		[SerializeField] private Transform statOutput;
		[Header("Refresh stat items")]
		public List<MenuEquipmentSlot> slots;
		public MenuStatController statController;
		public MenuEffectController effectController;

		private void Awake() {
			equip = GameObjectExt.FindClone("_Shared/InventoryApi").GetComponent<PlayerEquipment>();
		}

		public void PopulateByCategory(string slotId) {
			// slotId must be a Slot name; Enum.Parse throws otherwise.
			Slot slot = (Slot)System.Enum.Parse(typeof(Slot), slotId);
			Category category = PlayerEquipment.GetCategoryBySlot(slot);
			// Destroy is deferred, so old rows remain until the end of the frame.
			foreach (Transform t in transform) {
				Destroy(t.gameObject);
			}
			List<InventoryItem> instances = equip.GetBySlot(category);
			foreach (InventoryItem i in instances) {
				bool isActive = false;
				EquipmentDetails details = equip.GetInstance(i.id).GetComponent<EquipmentDetails>();
				// Pieces worn in another slot of the same category are left out. The piece worn in
				// this slot is listed and marked active.
				if (equip.IsEquipped(category, details)) {
					if (!equip.IsEquipped(slot, details)) continue;
					isActive = true;
				}
				GameObject itemInst = (GameObject)Instantiate(itemPrefab);
				itemInst.transform.SetParent(transform);
				itemInst.GetComponent<RectTransform>().localScale = Vector3.one;
				// ModalItem's Awake has already run during Instantiate of an active prefab, so
				// Setup can use its cached child.
				itemInst.GetComponent<ModalItem>().Setup(i.details.GetStringData("Name"), details, slot, isActive);
			}
		}

		public void DisplayInfo(EquipmentDetails details) {
			ClearInfo();
			List<KeyValue> statList = details.GetStats().GetList();
			foreach (KeyValue stat in statList) {
				// Zero-valued stats are hidden; effects follow the stats in the same panel.
				if (stat.val == 0) continue;
				GameObject statInst = (GameObject)Instantiate(statPrefab);
				statInst.transform.Find("Title").GetComponent<Text>().text = stat.key;
				statInst.transform.Find("Value").GetComponent<Text>().text = stat.val.ToString();
				statInst.transform.SetParent(statOutput);
				statInst.transform.localScale = Vector3.one;
			}

			List<KeyDesc> effectList = details.GetEffectList();
			foreach (KeyDesc effect in effectList) {
				GameObject effectInst = (GameObject)Instantiate(effectPrefab);
				effectInst.GetComponent<Text>().text = effect.key + ": " + effect.desc;
				effectInst.transform.SetParent(statOutput);
				effectInst.transform.localScale = Vector3.one;
			}
		}

		public void ClearInfo() {
			foreach (Transform child in statOutput) {
				Destroy(child.gameObject);
			}
		}

		/// <summary>
		/// Reached from ModalItem.EquipItem via SendMessage after a slot change.
		/// </summary>
		public void UpdateStats() {
			foreach (MenuEquipmentSlot s in slots) {
				s.UpdateSlot();
			}
			statController.UpdateStats();
			effectController.UpdateStats();
		}
	}
}
