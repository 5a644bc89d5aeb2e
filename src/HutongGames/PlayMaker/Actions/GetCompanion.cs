/*
 * Copies the companion GameObject held by CompanionManager.current into the store variable and
 * finishes at once. If no companion is set, the stored value is whatever npc holds, including
 * null.
 */
using Companion;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Retrieves the current companion as a GameObject and stores it")]
	public class GetCompanion : FsmStateAction {
		[Tooltip("Store the result in a GameObject variable.")]
		[UIHint(UIHint.Variable)]
		[RequiredField]
		public FsmGameObject store;

		public override void Reset() {
			store = null;
		}

		public override void OnEnter() {
			store.Value = CompanionManager.current.npc;

			Finish();
		}
	}
}
