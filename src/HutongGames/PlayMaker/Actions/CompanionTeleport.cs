/*
 * Teleports the current companion's AiMovePlatform to the destination object's position and passes
 * DisableAi as the callback. The action finishes right after starting the teleport. companion and
 * mover are kept in fields so the later callback can still reach them.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Teleport a companion to a specific location")]
	public class CompanionTeleport : FsmStateAction {
		
		[Tooltip("Where the companion should be teleported to")]
		public FsmGameObject destination;

		[Tooltip("Disable the AI immediately after the teleport is complete")]
		public FsmBool disableAi;

		GameObject companion;
		Ai.AiMovePlatform mover;

		public override void Reset() {
			destination = null;
			disableAi = false;
		}
		
		public override void OnEnter() {
			companion = Companion.CompanionManager.current.npc;
			if (companion == null) {
				Finish();
				return;
			}

			mover = companion.GetComponent<Ai.AiMovePlatform>();
			mover.Teleport(destination.Value.transform.position, DisableAi);		
			Finish();
		}

		/// <summary>
		/// With disableAi set, it turns off the companion's Behavior if there is one, then stops
		/// and disables the mover. Otherwise it does nothing.
		/// </summary>
		public void DisableAi() {
			if (disableAi.Value) {
				var behavior = companion.GetComponent<BehaviorDesigner.Runtime.Behavior>();
				if (behavior) {
					behavior.enabled = false;
				}
				mover.Stop(true);
				mover.enabled = false;
			}
		}

	}
}
