/*
 * Reparents the current companion under the CompanionManager's transform, which detaches it from
 * whatever object it was riding. It finishes in the same frame, and does nothing when there is no
 * companion.
 */
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using CinemaDirector;
using Companion;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Sets the companion parent to the companion manager. Great for removing the companion from moving objects.")]
	public class RestoreCompanionParent : FsmStateAction {
		public override void OnEnter() {
			GameObject npc = Companion.CompanionManager.current.npc;

			if (npc == null) {
				Finish();
				return;
			}

			// Assigning transform.parent keeps the companion's world position and moves it into
			// the manager's hierarchy.
			npc.transform.parent = CompanionManager.current.transform;
			
			Finish();
		}
	}
}
