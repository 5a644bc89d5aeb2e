/*
 * Checks with CompanionManager.current whether a specific companion, or any companion, is
 * available. It fires trueEvent or falseEvent on the result and finishes in the same frame.
 */
using Companion;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Checks if the requested companion has been unlocked")]
	public class IsCompanionUnlocked : FsmStateAction {
		[Tooltip("ID of the companion you want to check for")]
		public FsmString companionId;
		[Tooltip("Any companion available counts as being unlocked (no ID required)")]
		public FsmBool any;
		
		public FsmEvent trueEvent;
		public FsmEvent falseEvent;

		public override void Reset() {
			companionId = null;
			trueEvent = null;
			falseEvent = null;
		}

		public override void OnEnter() {
			bool unlocked = false;

			// A null or empty ID skips the per-ID check, leaving unlocked false unless any is set.
			if (!string.IsNullOrEmpty(companionId.Value)) {
				unlocked = CompanionManager.current.IsNpcAvailable(companionId.Value);
			}
			
			// When any is true its result replaces the per-ID result, so companionId is ignored
			// for the outcome.
			if (any.Value) {
				unlocked = CompanionManager.current.IsAnyNpcAvailable();
			}

			// Events fire only when assigned. An unassigned branch just finishes.
			if (unlocked && trueEvent != null) {
				Fsm.Event(trueEvent);
			}
			else if (!unlocked && falseEvent != null) {
				Fsm.Event(falseEvent);
			}

			Finish();
		}
	}
}
