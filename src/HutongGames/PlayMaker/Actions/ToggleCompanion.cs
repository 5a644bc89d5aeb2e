/*
 * Passes the active flag to CompanionManager.current.ToggleNpc and finishes in the same frame.
 */
using Companion;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Toggle the currently active companion")]
	public class ToggleCompanion : FsmStateAction {
		public FsmBool active;

		public override void Reset() {
			active = false;
		}

		public override void OnEnter() {
			Companion.CompanionManager.current.ToggleNpc(active.Value);
			
			Finish();
		}
	}
}
