/*
 * Turns the current companion's AiMovePlatform and Behavior Designer Behavior on or off together,
 * then finishes in the same frame. It does nothing when there is no companion.
 */
using Ai;
using Companion;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Toggles the companion's AI on or off. Includes AI path processor and Behavior Tree.")]
	public class ToggleCompanionAi : FsmStateAction {
		public FsmBool isEnabled;
		[Tooltip("Disables the AI and immediately stops whatever its doing. Only valid on disabling.")]
		public FsmBool forceDisable;

		public override void Reset() {
			isEnabled = false;
			forceDisable = false;
		}

		public override void OnEnter() {
			GameObject npc = Companion.CompanionManager.current.npc;

			if (npc == null) {
				Finish();
				return;
			}

			AiMovePlatform mover = npc.GetComponent<AiMovePlatform>();
			BehaviorDesigner.Runtime.Behavior bt = npc.GetComponent<BehaviorDesigner.Runtime.Behavior>();

			// Enabling only switches both components back on, and forceDisable is ignored here.
			if (isEnabled.Value) {
				mover.enabled = true;
				bt.enabled = true;
			}
			else {
				// Stop runs before the components are disabled, and forceDisable is passed through
				// to it.
				mover.Stop(forceDisable.Value);
				mover.enabled = false;
				bt.enabled = false;
			}

			Finish();
		}
	}
}
