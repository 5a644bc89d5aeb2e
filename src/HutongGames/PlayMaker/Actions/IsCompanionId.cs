/*
 * Asks CompanionManager.current whether the active companion matches the given ID and fires
 * trueEvent or falseEvent to match, then finishes in the same frame.
 */
using Companion;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Checks if the current companion is of a specific ID")]
	public class IsCompanionId : FsmStateAction {
		[Tooltip("ID of the companion you want to check for")]
		[RequiredField]
		public FsmString companionId;

		public FsmEvent trueEvent;
		public FsmEvent falseEvent;

		public override void Reset() {
			companionId = null;
			trueEvent = null;
			falseEvent = null;
		}

		public override void OnEnter() {
			bool result = CompanionManager.current.IsNpc(companionId.Value);

			// Each branch fires only when its event is assigned. With no matching event, the
			// action just finishes.
			if (result && trueEvent != null) {
				Fsm.Event(trueEvent);
			}
			else if (!result && falseEvent != null) {
				Fsm.Event(falseEvent);
			}

			Finish();
		}
	}
}
