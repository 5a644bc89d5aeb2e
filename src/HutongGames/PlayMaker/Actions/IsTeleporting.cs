/*
 * Reports whether the current companion's AiMovePlatform is teleporting by firing trueEvent or
 * falseEvent. It checks once on entry, or every frame when everyFrame is set.
 */
using Ai;
using Companion;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Teleport a companion to a specific location")]
	public class IsTeleporting : FsmStateAction {
		/// <summary>
		/// Cached in OnEnter so TeleportCheck can read it each frame without another GetComponent
		/// call.
		/// </summary>
		AiMovePlatform mover;
		
		public FsmBool everyFrame;

		public FsmEvent trueEvent;
		public FsmEvent falseEvent;


		public override void Reset() {
			trueEvent = null;
			falseEvent = null;
		}

		public override void OnEnter() {
			GameObject npc = Companion.CompanionManager.current.npc;

			// Without a companion, the action finishes at once and fires neither event.
			if (npc == null) {
				Finish();
				return;
			}

			mover = npc.GetComponent<AiMovePlatform>();

			// In single-check mode, the check and Finish both happen here. Every-frame mode leaves
			// the first check to OnUpdate.
			if (!everyFrame.Value) {
				TeleportCheck();
				Finish();
			}
		}

		/// <summary>
		/// OnUpdate runs only while the action is unfinished, and in every-frame mode it fires an
		/// event on each frame without finishing.
		/// </summary>
		public override void OnUpdate() {
			if (everyFrame.Value) {
				TeleportCheck();
			}
			else {
				Finish();
			}
		}

		void TeleportCheck() {
			bool active = mover.teleporting;

			if (active) {
				Fsm.Event(trueEvent);
			}
			else {
				Fsm.Event(falseEvent);
			}
		}
	}
}
