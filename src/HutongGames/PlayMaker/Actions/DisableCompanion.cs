/*
 * Sets the CompanionManager's current companion to companionId and finishes in the same frame.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Allows you to toggle the ability to have a companion on or off. Note that disabling companions")]
	public class DisableCompanion : FsmStateAction {

		[Tooltip("Set the current companion")]
		[RequiredField]
		public FsmString companionId;
		
		public override void Reset() {
			companionId = null;
		}

		public override void OnEnter() {
			Companion.CompanionManager.current.SetNpc(companionId.Value);	//You can pass null
			Finish();
		}
	}
}
