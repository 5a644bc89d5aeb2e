/*
 * Backs one item tile in a menu gallery. A Setup overload sets the count display and the item id,
 * then Populate pulls the item's inventory record, category and sprite, and for equipment shows
 * the upgrade level in place of the count. Buy and sell prices are scaled by the player's current
 * stats, and SetQuantity keeps the count label up to date or removes the tile when its stock runs
 * out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Menu {
	public class GalleryItemDetails : MonoBehaviour {

		InventoryInterface invApi;
		Equipment.PlayerEquipment equip;

		public string itemId;
		public InventoryItem data;
		public string category;
		public int quantity;
		public bool infinite;
		public int equipLv;
		//only used by equipment previously purchased
		//needs to be able to link back to original item
		public string key;

		[HideInInspector]
		public Text textTitle;
		[HideInInspector]
		public Text textDesc;
		[HideInInspector]
		public Text textCost;
		[HideInInspector]
		public QuantityModal quantityModal;

		StatsPlayer stats;

		void Awake () {		
			invApi = GameObjectExt.FindClone ("InventoryApi").GetComponent<InventoryInterface> ();
			stats = GameObject.FindGameObjectWithTag ("Player").GetComponent<StatsPlayer> ();
			equip = Equipment.PlayerEquipment.current;
		}

		public void Setup (string itemId, int quantity) {
			this.quantity = quantity;
			this.transform.Find ("Count").GetComponent<Text> ().text = "x" + quantity.ToString ();
			this.itemId = itemId;
			Populate ();
		}

		public void Setup (string itemId, bool infinite) {
			this.infinite = infinite;
			this.transform.Find ("Count").gameObject.SetActive (false);
			this.transform.Find ("Infinity").gameObject.SetActive (true);
			this.itemId = itemId;
			Populate ();
		}

		void Populate () {
			data = invApi.GetItem (itemId);
			category = data.details.GetStringData ("Category");
			this.transform.localScale = Vector3.one;
			Sprite sprite = invApi.GetImage (itemId);
			this.transform.Find ("Image").GetComponent<Image> ().sprite = sprite;

			if (category == "EQUIPMENT") {
				// An owned equipment instance supplies its own level; otherwise the preset equipLv
				// is used. Level 2 shows "+2", and level 0 hides the count and its background.
				int instanceLv = equip.IsInstance (itemId) ? equip.GetInstanceLv (itemId) : equipLv;
				if (instanceLv > 0) {
					this.transform.Find ("Count").GetComponent<Text> ().text = "+" + instanceLv;
				} else {
					this.transform.Find ("Count").gameObject.SetActive (false);
					this.transform.Find ("CountBackground").gameObject.SetActive (false);
				}
			}
		}

		public void SetQuantity (int quantity) {
			if (quantity <= 0 && !this.infinite) {
				// Destroy is deferred, so the label below is still updated this frame; infinite
				// tiles are never removed here.
				Destroy (this.gameObject);
			}
			this.quantity = quantity;
			this.transform.Find ("Count").GetComponent<Text> ().text = "x" + quantity.ToString ();
		}

		public string GetTitle () {
			return data.details.GetStringData ("Name");
		}

		public string GetDescription () {
			return data.details.GetStringData ("Description");
		}

		public int GetBuy () {
			// Base buy price times the player's itemCost multiplier, truncated: 100 at 1.2 gives
			// 120.
			return (int)(data.details._buy * stats.currentStats.itemCost);
		}

		/// <summary>
		/// The sell price also starts from the buy price: 100 at itemSell 0.5 gives 50.
		/// </summary>
		public int GetSell () {
			return (int)(data.details._buy * stats.currentStats.itemSell);
		}
	}

}
