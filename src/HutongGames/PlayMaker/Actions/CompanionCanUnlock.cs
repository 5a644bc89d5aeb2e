/*
 * Asks the current CompanionManager whether its companion can unlock the door type named by
 * doorTypeId. It sends trueEvent or falseEvent and finishes in the same frame.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Checks if the current companion can unlock a specific doorway type")]
	public class CompanionCanUnlock : FsmStateAction {

		[Tooltip("Must convert to a Companion.DoorType (Magic, Vault, or Destructible)")]
		public FsmString doorTypeId;

		public FsmEvent trueEvent, falseEvent;

		public override void Reset() {
			doorTypeId = "Magic";
		}
		
		public override void OnEnter() {
			// Enum.Parse is case-sensitive here. It throws for a null string or a name that is not
			// a DoorType member, so neither event is sent.
			var doorType = (Companion.DoorType)System.Enum.Parse(typeof(Companion.DoorType), doorTypeId.Value);
			var result = Companion.CompanionManager.current.CanUnlock(doorType);
			if (result) {
				Fsm.Event(trueEvent);
			} else {
				Fsm.Event(falseEvent);
			}
			Finish();
		}
	}
}
