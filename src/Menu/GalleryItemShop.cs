/*
 * Adds shop behaviour to a gallery tile. Hovering fills the shared title, description and cost
 * texts from its GalleryItemDetails, and clicking opens the quantity modal with a buy, sell or
 * buyback callback chosen by clickLogic. Each callback passes the trade to the shop data on the
 * GalleryManager two levels up in the hierarchy, then lowers the tile's stock by the accepted
 * amount.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Menu {
	[RequireComponent (typeof(GalleryItemDetails))]
	public class GalleryItemShop : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {

		private GalleryItemDetails details;

		[SerializeField]
		[Tooltip("Determines whether to activate buy or sell functionality on click")]
		ShopCategory clickLogic;

		private InventoryInterface invApi;
		private Equipment.PlayerEquipment equip;

		void Awake() {
			details = this.GetComponent<GalleryItemDetails>();
			equip = Equipment.PlayerEquipment.current;
			invApi = GameObjectExt.FindClone ("_Shared/InventoryApi").GetComponent<InventoryInterface> ();
		}

		public void OnPointerEnter (PointerEventData e) {
			details.textTitle.gameObject.SetActive (true);
			details.textDesc.gameObject.SetActive (true);
			// The cost text's parent is toggled so its container appears and hides together with
			// it.
			details.textCost.transform.parent.gameObject.SetActive (true);
			details.textTitle.text = details.GetTitle ();
			details.textDesc.text = details.GetDescription ();
			if (clickLogic == ShopCategory.Buy || clickLogic == ShopCategory.Buyback) {
				details.textCost.text = details.GetBuy().ToString();
			} else if (clickLogic == ShopCategory.Sell) {
				details.textCost.text = details.GetSell().ToString();
			}
		}


		public void OnPointerClick (PointerEventData e) {
			int playerGold = invApi.GetItem ("GOLD").quantity;
			int buyCost = details.GetBuy ();
			int sellCost = details.GetSell ();
			int currentCount = details.quantity;
			// Infinite stock is capped at 999 per purchase.
			int maxBuy = details.infinite ? 999 : currentCount;
			// The click does nothing when the player cannot afford even one unit.
			if(clickLogic == ShopCategory.Buy && playerGold < buyCost) { return; }
			if(clickLogic == ShopCategory.Buyback && playerGold < buyCost) { return; }

			if (clickLogic == ShopCategory.Buy) { 
				details.quantityModal.acceptQuantity = new QuantityModal.QuantityDelegate(BuyItem);
				// The limit is whichever is smaller, what the gold covers or the stock. For
				// example, 250 gold at cost 60 gives 4, which is cut to 3 when only 3 are held; a
				// free item uses the stock limit.
				details.quantityModal.Show (details.itemId, Mathf.Min(buyCost > 0 ? Mathf.FloorToInt(playerGold / buyCost) : maxBuy, maxBuy));
			} else if(clickLogic == ShopCategory.Sell) {
				details.quantityModal.acceptQuantity = new QuantityModal.QuantityDelegate(SellItem);
				details.quantityModal.Show (details.itemId, currentCount);
			} else if(clickLogic == ShopCategory.Buyback) {
				details.quantityModal.acceptQuantity = new QuantityModal.QuantityDelegate(BuybackItem);
				details.quantityModal.Show (details.itemId, Mathf.Min(buyCost > 0 ? Mathf.FloorToInt(playerGold / buyCost) : maxBuy, maxBuy));
			}
		}

		public void BuyItem(int quantity) {
			this.transform.parent.parent.GetComponent<GalleryManager> ().shopMenu.data.Purchase (details.itemId, quantity, details.GetBuy());
			details.SetQuantity (details.quantity - quantity);
		}

		public void SellItem(int quantity) {
			this.transform.parent.parent.GetComponent<GalleryManager> ().shopMenu.data.Sell (details.itemId, quantity, details.GetSell());
			details.SetQuantity (details.quantity - quantity);
		}

		public void BuybackItem(int quantity) {
			// Buyback is keyed by key, the link back to the earlier item, not by itemId.
			this.transform.parent.parent.GetComponent<GalleryManager> ().shopMenu.data.Buyback (details.key, quantity, details.GetBuy());
			details.SetQuantity (details.quantity - quantity);
		}

		public void OnPointerExit (PointerEventData e) {
			details.textTitle.gameObject.SetActive (false);
			details.textDesc.gameObject.SetActive (false);
			details.textCost.transform.parent.gameObject.SetActive (false);	
		}
	}

}
