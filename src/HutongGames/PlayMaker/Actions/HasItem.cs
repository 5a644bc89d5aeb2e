/*
 * Looks up an item by ID through InventoryInterface.current and fires trueEvent if the held
 * quantity meets the requested amount, otherwise falseEvent. Finishes in the same frame.
 */
using Companion;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Inventory")]
	[Tooltip("Checks if the item ID is contained in the player's inventory")]
	public class HasItem : FsmStateAction {
		[RequiredField]
		public FsmString itemId;
		[RequiredField]
		public FsmInt quantity;

		public FsmEvent falseEvent;
		public FsmEvent trueEvent;

		public override void Reset() {
			itemId = null;
			quantity = 1;
			falseEvent = null;
			trueEvent = null;
		}

		public override void OnEnter() {
			InventoryItem item = InventoryInterface.current.GetItem(itemId.Value);

			// The test is at-least: holding 3 with quantity 2 fires trueEvent, and holding 1 with
			// quantity 2 fires falseEvent.
			if (item.quantity >= quantity.Value) {
				Fsm.Event(trueEvent);
			}
			else {
				Fsm.Event(falseEvent);
			}

			Finish();
		}
	}
}
