/*
 * Fills the inventory gallery. On Start it clears old entries and creates one item per inventory
 * entry. Each GalleryItem gets the entry's name, description and category, plus references to the
 * shared title and description texts. Icons load from Resources under imageSrc and fall back to a
 * placeholder. The count badge shows "+level" for equipment and "xquantity" for other items. The
 * first item created has its text shown and receives EventSystem selection, so controller
 * navigation has a starting point.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Menu {
	public partial class GalleryController : MonoBehaviour {

		[SerializeField] private GameObject galleryItemPrefab;
		[SerializeField] private GameObject gallery;
		[SerializeField] private Text titleOutput;
		[SerializeField] private Text descOutput;
		[SerializeField] private Text filterOutput;
		[SerializeField] private InventoryInterface inv;
		[SerializeField] private RectTransform filter;

		private string imageSrc = "Inventory/Icons/";
		private Sprite imageFpo;
		private ScrollbarManager scroll;
		private Dictionary<string, bool> miscBlacklist = new Dictionary<string, bool> () {
			{"QUEST", true}, {"MATERIALS", true}, {"INGREDIENTS", true}
		};

		private void Awake () {
			scroll = GetComponent<ScrollbarManager>();
			// Replaces any inventory assigned in the inspector with the shared clone.
			inv = GameObjectExt.FindClone("_Shared/InventoryApi").GetComponent<InventoryInterface>();
		}

		private void Start () {
			imageFpo = Resources.Load(imageSrc + "Fpo", typeof(Sprite)) as Sprite;
		    // Clear runs first; because Destroy is deferred, the old children disappear at the end
		    // of this frame.
		    Clear();
		    Populate();
		}

		private void Populate () {
			var items = inv.GetAll(false, null);
			GameObject firstItem = null;

			foreach (var item in items) {
				//Add to grid
				var g = Instantiate(galleryItemPrefab) as GameObject;
				
				// The first item is captured before the level check below, so a level-0 equipment
				// item can still become the focused first item.
				if(firstItem == null) {
					firstItem = g;
				}

				g.transform.SetParent(gallery.transform);
				g.GetComponent<RectTransform>().localScale = Vector3.one;

				//Config gallery
				var galleryItem = g.GetComponent<GalleryItem>();
				galleryItem.displayName = item.details.GetStringData("Name");
				galleryItem.desc = item.details.GetStringData("Description");
				galleryItem.category = item.details.GetStringData("Category");
				galleryItem.textTitle = titleOutput;
				galleryItem.textDesc = descOutput;

				//Set image
				var sprite = Resources.Load(imageSrc + item.details.GetStringData("Image"), typeof(Sprite)) as Sprite;
				// A missing or misnamed icon resource falls back to the placeholder loaded in
				// Start.
				if(sprite == null) {
					sprite = imageFpo;
				}
		        g.transform.Find("Image").GetComponent<Image>().sprite = sprite;

			    //Set quantity
			    if(galleryItem.category == "EQUIPMENT") {
				    var lv = Equipment.PlayerEquipment.current.GetInstanceLv(item.id);

				    // Level-0 equipment hides both parts of the count badge, and continue skips
				    // writing a level label.
				    if(lv == 0) {
				    	g.transform.Find("Count").gameObject.SetActive(false);
				    	g.transform.Find("CountBackground").gameObject.SetActive(false);
				    	continue;
				    }
				    g.transform.Find("Count").GetComponent<Text>().text = "+" + lv;
				}
				else {
					g.transform.Find("Count").GetComponent<Text>().text = "x" + item.quantity;
				}
			}

			// With an empty inventory, no text is shown and selection is left as it was.
			if(firstItem == null) { return; }

			firstItem.GetComponent<GalleryItem>().SetText();
			SetFocus(firstItem);
		}

		private void SetFocus(GameObject go) {
			//Set controller focus based on position
			EventSystem.current.SetSelectedGameObject(go);
		}

		public void ResetFilter () {
			Filter(null);
			// The first filter child is passed to SetFilter, so the filter UI marks its first
			// entry as selected.
			filter.SendMessage("SetFilter", filter.GetChild(0).gameObject);
		}

		//Clear gallery
		private void Clear () {
			foreach (Transform child in gallery.transform) {
				GameObject.Destroy(child.gameObject);
			}
		}

	}

}
