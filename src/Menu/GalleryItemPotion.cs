/*
 * One potion entry in the alchemy gallery. Hovering fills the AlchemyMenu.current sidebar with the
 * name, effect text, uses at the player's alchemy level and ingredient requirements. Leaving the
 * entry hides the sidebar. Clicking a buyable potion spends its materials, places it in the menu's
 * selected slot, refreshes ingredient counts and switches back from the buy view to the choose
 * view. Every pointer handler reads AlchemyMenu.current, so the menu must be open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Menu {
	public class GalleryItemPotion : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {

		public Equipment.Potion details;

		private InventoryInterface inv;
		private Skill.ExperienceApi exp;

		///////////////////////////////////////////////////////////////////////////// Awake ~

		void Awake () {
			// Takes the static inventory instance instead of searching, unlike the experience
			// lookup below.
			inv = InventoryInterface.current;
			exp = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<Skill.ExperienceApi>();
		}

		///////////////////////////////////////////////////////////////////////////// Setup ~

		public void Setup () {
			var image = transform.Find("Image").GetComponent<Image>();
			// Potions without a fill image show the inventory's placeholder sprite.
			image.sprite =  details.fillImage != null ? details.fillImage.full : inv.imgFpo;
		}

		///////////////////////////////////////////////////////////////////////////// OnPointerEnter ~

		public void OnPointerEnter(PointerEventData e) {
			ToggleText(true);

			var current = AlchemyMenu.current;
			current.titleOutput.text = details.displayName;
			current.descOutput.text = details.GetEffectText(exp.alchemyLv);

			current.usesOutput.text = details.GetUses(exp.alchemyLv).ToString();

			current.SetRequirements(details.GetRequirements());
		}

		///////////////////////////////////////////////////////////////////////////// OnPointerClick ~

		public void OnPointerClick (PointerEventData e) {

			// Clicking an unbuyable potion does nothing, and the sidebar stays visible.
			if(!details.IsBuyable()) {
				return;
			}
			// Materials are spent before the potion is added; the counts are refreshed afterwards
			// so the next hover shows the new stock.
			details.SubtractMaterials();

			//Assign to list position or overwrite preset
			Equipment.PotionApi.current.AddPotion(AlchemyMenu.current.slotIndex, details.name);

			// The default argument hides the sidebar, because the buy view is closing while the
			// pointer is still over this item.
			ToggleText();
			Equipment.PotionApi.current.UpdateIngredientCount();

			//Close Buy Menu and Reopen Potency Menu
			AlchemyMenu.current.chooseMenu.SetActive(true);
			AlchemyMenu.current.buyMenu.SetActive(false);
		}

		///////////////////////////////////////////////////////////////////////////// OnPointerExit ~

		public void OnPointerExit(PointerEventData e) {
			ToggleText();
		}


		private void ToggleText (bool isVisible = false) {
			AlchemyMenu.current.titleOutput.gameObject.SetActive(isVisible);
			AlchemyMenu.current.descOutput.gameObject.SetActive(isVisible);
			AlchemyMenu.current.usesOutput.transform.parent.gameObject.SetActive(isVisible);
			AlchemyMenu.current.requirementOutput.SetActive(isVisible);
		}

	}

}
