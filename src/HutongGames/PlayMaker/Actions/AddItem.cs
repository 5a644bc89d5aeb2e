/*
 * Adds a quantity of an item, by ID, to the inventory reached through InventoryInterface.current.
 * When notifyPlayer is true it also passes the same addition to the menu notification, then
 * finishes in the same frame.
 */
using Companion;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Inventory")]
	[Tooltip("Adds an item to the inventory via ID")]
	public class AddItem : FsmStateAction {
		[RequiredField]
		public FsmString itemId;

		[RequiredField]
		public FsmInt quantity;

		[Tooltip("Informs the player a new item has been added")]
		public FsmBool notifyPlayer;

		public override void Reset() {
			itemId = null;
			// Reset defaults to one unit with notification on, while itemId starts null and must
			// be supplied in the state.
			quantity = 1;
			notifyPlayer = true;
		}

		public override void OnEnter() {
			// When notifyPlayer is set, the notification
			// repeats the same ID and quantity.
			InventoryInterface.current.AddItem(itemId.Value, quantity.Value);

			if (notifyPlayer.Value) {
				Menu.Notification.current.AddItem(itemId.Value, quantity.Value);
			}
			
			Finish();
		}
	}
}
