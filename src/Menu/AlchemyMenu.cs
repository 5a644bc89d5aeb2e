/*
 * Runs the potion crafting menu. Awake registers the static current instance, hides the sidebar
 * texts, and maps the player's potion-recipe inventory entries to Potion definitions. It then
 * fills a gallery with one GalleryItemPotion per recipe. Gallery items use current to write the
 * sidebar and to read which slot to fill. SetRequirements shows cost and stock for each ingredient
 * type and colours each group valid or invalid. OpenBuy switches from the choose view to the buy
 * view only when the selected slot is empty. Close calls back to the object given to Setup, so
 * Setup must run before Close.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Menu {
	public class AlchemyMenu : MonoBehaviour {

		/// <summary>
		/// Awake overwrites this and Close clears it, so only the latest open menu can be reached
		/// through it.
		/// </summary>
		public static AlchemyMenu current = null;

		[Tooltip("Index for the potion that will be filled")]
		public int slotIndex;
		
		//Menu visibility
		public GameObject chooseMenu;
		public GameObject buyMenu;

		//Menu details
		[SerializeField] private GameObject choosePotionAlert;

		[SerializeField] private Transform potionGalleryList;
		[SerializeField] private GameObject galleryItemPrefab;

		/// <summary>
		/// Set by Setup; Close sends "Close" to it and would fail if Setup was never called.
		/// </summary>
		private GameObject parentRef;
		private InventoryInterface inv;
		private Equipment.PotionApi potionApi;

		//Sidebar
		[Header("Sidebar")]
		[SerializeField] private Color validColor;
		[SerializeField] private Color invalidColor;
		public Text titleOutput;
		public Text descOutput;
		public Text usesOutput;
		public GameObject requirementOutput;
		[SerializeField] private Transform healthAll;
		[SerializeField] private Text healthCost;
		[SerializeField] private Text healthTotal;
		[SerializeField] private Transform magicAll;
		[SerializeField] private Text magicCost;
		[SerializeField] private Text magicTotal;
		[SerializeField] private Transform poisonAll;
		[SerializeField] private Text poisonCost;
		[SerializeField] private Text poisonTotal;

		///////////////////////////////////////////////////////////////////////////// Awake ~

		public void Awake () {
			current = this;
			inv = GameObjectExt.FindClone("_Shared/InventoryApi").GetComponent<InventoryInterface>();
			potionApi = inv.GetComponent<Equipment.PotionApi>();

			titleOutput.gameObject.SetActive(false);
			descOutput.gameObject.SetActive(false);
			// The uses text sits inside a container, so the whole parent is toggled rather than
			// just the text.
			usesOutput.transform.parent.gameObject.SetActive(false);
			requirementOutput.SetActive(false);

			//Lookup potions from ids in player inventory
			var innerInv = inv.GetByCategory("POTION_RECIPE");
			var list = new List<Equipment.Potion> ();
			// Each recipe item's _prefab value is the key into potionRef, so the list follows
			// inventory order.
			foreach(var item in innerInv) { list.Add(potionApi.potionRef[item.details._prefab]); }

			potionApi.UpdateIngredientCount();
			Populate(list);
		}

		//Update our potion options based on whatever is in the player inventory.
		public void Populate (List<Equipment.Potion> pots) {

			//Clear prev list by destroying any objects.
			foreach (Transform child in potionGalleryList) {
				// Destroy is deferred to the end of the frame, so old items are still children
				// while the new ones are added below.
				GameObject.Destroy(child.gameObject);
			}

			//Insert new potion items into gallery
			foreach (var pot in pots) {
				//Add to grid
				var item = Instantiate(galleryItemPrefab) as GameObject;
				item.transform.SetParent(potionGalleryList);
				// SetParent keeps world position by default, which can leave a scale other than
				// one under a scaled canvas, so the scale is reset.
				item.transform.localScale = Vector3.one;

				//Config gallery image + resource (don't set text since there's a general info window)
				var galleryItem = item.GetComponent<GalleryItemPotion>();
				galleryItem.details = pot;
				galleryItem.Setup();
			}

		}

		///////////////////////////////////////////////////////////////////////////// SetSlotIndex ~

		public void SetSlotIndex (int slotIndex ) {
			this.slotIndex = slotIndex;
		}

		///////////////////////////////////////////////////////////////////////////// Close ~

		public void Close () {
			parentRef.SendMessage("Close");
			current = null;
			Destroy(gameObject);
		}

		///////////////////////////////////////////////////////////////////////////// Setup ~

		public void Setup (GameObject parentRef) {
			this.parentRef = parentRef;
		}

		///////////////////////////////////////////////////////////////////////////// OpenBuy ~

		public void OpenBuy () {
			// An occupied slot shows the alert and leaves both views unchanged.
			if(potionApi.IsPotion(slotIndex)) {
				choosePotionAlert.SetActive(true);
				return;
			}

			chooseMenu.SetActive(false);
			buyMenu.SetActive(true);
		}

		///////////////////////////////////////////////////////////////////////////// SetRequirements ~

		public void SetRequirements (List<Equipment.PotionIngredient> ingredients ) {
			var showHealth = false;
			var validHealth = false;
			var showMagic = false;
			var validMagic = false;
			var showPoison = false;
			var validPoison = false;
			// When an ingredient type appears more than once, later entries overwrite the texts
			// and the flag of earlier ones.
			foreach(var element in ingredients) {
				if(element.type == Equipment.IngredientType.Health) {
					showHealth = true;
					healthCost.text = element.quantity.ToString();
					healthTotal.text = element.available.ToString();
					// Valid means stock covers cost: available 3 against quantity 5 is invalid,
					// while 5 against 5 is valid.
					validHealth = element.available >= element.quantity ? true : false;
				}
				else if (element.type == Equipment.IngredientType.Magic) {
					showMagic = true;
					magicCost.text = element.quantity.ToString();
					magicTotal.text = element.available.ToString();
					validMagic = element.available >= element.quantity ? true : false;
				}
				else if(element.type == Equipment.IngredientType.Poison) {
					showPoison = true;
					poisonCost.text = element.quantity.ToString();
					poisonTotal.text = element.available.ToString();
					validPoison = element.available >= element.quantity ? true : false;
				}
			}

			// Groups with no matching ingredient are hidden; their texts keep whatever an earlier
			// hover wrote into them.
			healthAll.gameObject.SetActive(showHealth);
			magicAll.gameObject.SetActive(showMagic);
			poisonAll.gameObject.SetActive(showPoison);

			if(showHealth) {
				// The colour is applied to every Text under the group, so cost and total are
				// tinted together.
				foreach(var child in healthAll.GetComponentsInChildren<Text>()) {
					child.color = validHealth ? validColor : invalidColor;
				}
			}
			if(showMagic) {
				foreach(var child in magicAll.GetComponentsInChildren<Text>()) {
					child.color = validMagic ? validColor : invalidColor;
				}
			}
			if(showPoison) {
				foreach(var child in poisonAll.GetComponentsInChildren<Text>()) {
					child.color = validPoison ? validColor : invalidColor;
				}
			}
		}
	}
}
