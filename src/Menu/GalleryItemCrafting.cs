/*
 * Shows one upgradable equipment item in the crafting menu and upgrades it on click. Setup caches
 * the item's equipment details and inventory id, and sets the level badge and image. Every pointer
 * handler relies on that cache, so Setup must run first. Hovering fills the shared menu with the
 * item's name, its next requirements, its stats now against the next level, and its effects.
 * Moving the pointer off hides that text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Equipment;
using Skill;

namespace Menu {
	public class GalleryItemCrafting : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {
		private CraftingMenu menu;
		private InventoryInterface inv;
		private PlayerEquipment equip;
		private string equipId;
		private string invId;
		private EquipmentDetails details;

		[Header("UI Elements"), SerializeField]
		private Text lvOutput;
		[SerializeField]
		private GameObject lvBackground;
		[SerializeField]
		private Image img;
	
		/// <summary>
		/// The shared instances are read once here, so they must exist before this tile wakes.
		/// </summary>
		void Awake() {
			menu = CraftingMenu.current;
			inv = InventoryInterface.current;
			equip = PlayerEquipment.current;
		}

		public void Setup(InventoryItem item) {
			equipId = item.id;
			invId = equip.GetInstanceInventoryId(equipId);
			details = equip.GetInstance(equipId).GetComponent<EquipmentDetails>();

			SetLv(details.upgradeLv);
			img.sprite = inv.GetImage(details.inventoryId);
		}

		void SetLv(int lv) {
			// Level 0 or below hides the badge; level 3 shows "+3".
			if(lv <= 0) {
				this.lvOutput.gameObject.SetActive(false);
				this.lvBackground.gameObject.SetActive(false);
			}
			else {
				this.lvOutput.text = "+" + lv;
				this.lvOutput.gameObject.SetActive(true);
				this.lvBackground.gameObject.SetActive(true);
			}
		}

		public void OnPointerEnter(PointerEventData e) {
			PopulateDetails();
		}

		void PopulateDetails() {
			//Notify if cannot be upgraded any further
			menu.capNotice.gameObject.SetActive(details.upgradeLv >= EquipmentDetails.upgradeCap);
			
			menu.ShowText();
			menu.detailsTitle.text = inv.GetItem(invId).details._name;
			menu.req.ShowRequirements(details.GetRequirements(details.upgradeLv));
			// Passing the current and the next level lets the stats list highlight what an upgrade
			// changes.
			menu.stats.UpdateStats(details.GetStats(details.upgradeLv), details.GetStats(details.upgradeLv + 1));
			menu.effect.UpdateEffects(details.effectList, details.upgradeLv, details.upgradeLv + 1);
		}

		/// <summary>
		/// Order matters: requirements are spent before the level rises, since both are looked up
		/// by the current level.
		/// </summary>
		public void OnPointerClick(PointerEventData e) {
			//Already maxed
			if(details.upgradeLv >= EquipmentDetails.upgradeCap) return;
			//Not having enough materials
			if(!details.HasRequirements(details.upgradeLv)) return;
			
			//Remove items
			details.RemoveRequirements(details.upgradeLv);

			//Level up
			details.SetLv(details.upgradeLv + 1);
			// A worn item's effects take the new level's values, then the player's stats are
			// recalculated so the new level takes effect.
			if(equip.IsEquipped(equipId)) details.UpdateEffects();
			equip.UpdateStats();
			SetLv(details.upgradeLv);

			//Exp for foraraging
			ExperienceApi.current.AddForagingExp(details.upgradeLv);

			//Update details output
			PopulateDetails();
		}
	
		public void OnPointerExit(PointerEventData e) {
			menu.HideText();
		}
	}
}
