/*
 * Removes a quantity of an item, by ID, from the inventory reached through
 * InventoryInterface.current. When notifyPlayer is true it also reports the removal to the menu
 * notification, then finishes in the same frame.
 */
using Companion;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Inventory")]
	[Tooltip("Remove an item from the inventory via ID")]
	public class RemoveItem : FsmStateAction {
		[RequiredField]
		public FsmString itemId;

		[RequiredField]
		public FsmInt quantity;

		[Tooltip("Informs the player a new item has been added")]
		public FsmBool notifyPlayer;

		public override void Reset() {
			itemId = null;
			quantity = 1;
			notifyPlayer = true;
		}

		public override void OnEnter() {
			InventoryInterface.current.RemoveItem(itemId.Value, quantity.Value);

			if (notifyPlayer.Value) {
				// The notification receives the same ID and quantity as the inventory call.
				Menu.Notification.current.RemoveItem(itemId.Value, quantity.Value);
			}
			
			Finish();
		}
	}
}
