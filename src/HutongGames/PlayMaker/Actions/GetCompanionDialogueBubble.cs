/*
 * Finds the DialogueBubble among the current companion's children and stores that bubble's
 * GameObject, then finishes in the same frame.
 */
using UnityEngine;
using CinemaDirector;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Retrieves the current companion's dialogue bubble")]
	public class GetCompanionDialogueBubble : FsmStateAction {
		[Tooltip("Store the result in a GameObject variable.")]
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmGameObject store;

		public override void Reset() {
			store = null;
		}

		public override void OnEnter() {
			GameObject npc = Companion.CompanionManager.current.npc;

			// With no companion, store is left with its previous value rather than being cleared.
			if (npc != null) {
				store.Value = npc.GetComponentInChildren<DialogueBubble>().gameObject;
			}
			
			Finish();
		}
	}
}
