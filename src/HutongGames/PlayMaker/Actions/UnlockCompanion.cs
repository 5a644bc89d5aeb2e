/*
 * Marks a companion, by ID, as unlocked or locked through CompanionManager.current.SetNpcStatus
 * and finishes in the same frame.
 */
using Companion;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Unlock a companion")]
	public class UnlockCompanion : FsmStateAction {
		[Tooltip("Set the current companion")]
		[RequiredField]
		public FsmString companionId;
		[Tooltip("Set the companion to unlocked or locked")]
		public FsmBool unlocked;
		

		public override void Reset() {
			companionId = null;
			unlocked = true;
		}

		public override void OnEnter() {
			// Passing false for unlocked locks the companion again. Reset defaults to true.
			CompanionManager.current.SetNpcStatus(companionId.Value, unlocked.Value);
			
			Finish();
		}
	}
}
