/*
 * Fills a scrolling list with one GalleryItemDetails entry per shop item. It takes either shop
 * entries or inventory items converted into ShopItem records. Every entry gets the same title,
 * description, cost and quantity modal references, so they all write into one detail panel.
 * Rebuilding resets the filter selection to "All" and the scroll position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Menu {
	public class GalleryManager : MonoBehaviour {
		private InventoryInterface inv;
		[HideInInspector] public ShopMenu shopMenu;

		[Tooltip("Gallery items generated off of this prefab. Must have GalleryItemDetails component")]
		[SerializeField] private GameObject galleryItemPrefab;
		[Tooltip("Location to output gallery items")]
		[SerializeField] private Transform listTarget;
		[Tooltip("Scrollbar manager for resetting gallery scroll position on content changes / filters")]
		[SerializeField] private ScrollbarManager scroll;

		[SerializeField] private Text filterTitle;
		[SerializeField] private Transform filterTarget;

		[Tooltip("This and other meta fields will be passed along to each GalleryItemDetails component generated")]
		[SerializeField] private Text metaTitle;
		[SerializeField] private Text metaDesc;
		[Tooltip("Optional cost field")]
		[SerializeField] private Text metaCost;
		[SerializeField] private QuantityModal quantityModal;

		[Header("Optional Filters")]
		public bool ignoreNoCost;

		private static Dictionary<string, bool> miscBlacklist = new Dictionary<string, bool> { 
			{ "QUEST", true },
			{ "MATERIALS", true },
			{ "INGREDIENTS", true }
		};
		
		/// <summary>
		/// The detail fields start hidden; for the cost field, its parent is hidden instead.
		/// </summary>
		private void Awake() {
			if (inv == null)
				inv = GameObjectExt.FindClone("_Shared/InventoryApi").GetComponent<InventoryInterface>();
			if (metaTitle != null) metaTitle.gameObject.SetActive(false);
			if (metaDesc != null) metaDesc.gameObject.SetActive(false);
			if (metaCost != null) metaCost.transform.parent.gameObject.SetActive(false);
		}

		public void Populate(Dictionary<string, ShopItem> items) {
			ListToGallery(items.Values.ToList());
		}

		/// <summary>
		/// Converted entries carry only id and quantity, so they are never infinite and have
		/// equipment level 0.
		/// </summary>
		public void Populate(List<InventoryItem> items) {
			var newList = new List<ShopItem>();
			foreach (InventoryItem i in items) {
				newList.Add(new ShopItem { quantity = i.quantity, itemId = i.id });
			}
			ListToGallery(newList);
		}

		private void ListToGallery(List<ShopItem> items) {
			// Resolved again if still unset, since the cost filter below needs it.
			if (inv == null) inv = GameObjectExt.FindClone("_Shared/InventoryApi").GetComponent<InventoryInterface>();
			if (filterTarget != null) {
				ActiveClick selected = filterTarget.GetComponentInChildren<ActiveClick>();
				if (selected != null) {
					selected.SetMenu();
					SetFilterTitle("All");
				}
			}
			// Destroy is deferred to the end of the frame, so old entries still sit under
			// listTarget until then.
			foreach (Transform t in listTarget)
				Destroy(t.gameObject);

			foreach (ShopItem i in items) {
				// With ignoreNoCost set, items whose database buy price is 0 get no entry.
				if (ignoreNoCost && inv.GetItem(i.itemId).details._buy == 0) continue;
				GameObject item = (GameObject)Instantiate(galleryItemPrefab);
				item.transform.SetParent(listTarget);
				GalleryItemDetails gi = item.GetComponent<GalleryItemDetails>();
				gi.equipLv = i.equipLv;
				// Infinite items use the Setup overload that takes the flag instead of a count.
				if (!i.infinite)
					gi.Setup(i.itemId, i.quantity);
				else
					gi.Setup(i.itemId, i.infinite);
				gi.textTitle = metaTitle;
				gi.textDesc = metaDesc;
				gi.textCost = metaCost;
				gi.quantityModal = quantityModal;
				gi.key = i.key;
			}
			scroll.ForceScroll(1f);
		}

		private void SetFilterTitle(string text) {
			if (filterTitle != null) filterTitle.text = text;
		}
	}
}
