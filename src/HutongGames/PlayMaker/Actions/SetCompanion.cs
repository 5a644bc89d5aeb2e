/*
 * Makes a companion active by ID through CompanionManager.current and can store the resulting
 * GameObject. A non-temporary request goes through SetNpc, while a temporary one uses ForceSetNpc.
 * Either path finishes in the same frame.
 */
using Companion;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Set the currently active companion")]
	public class SetCompanion : FsmStateAction {
		[Tooltip("Set the current companion")]
		[RequiredField]
		public FsmString companionId;

		[Tooltip("This companion will be spawned and ingore all CompanionAPI settings. Be careful. This can spawn multiple companions and the companion will vanish after leaving the current scene.")]
		public FsmBool temporary;

		[Tooltip("Store the generated companion reference")]
		public FsmGameObject storeCompanion;

		public override void Reset() {
			companionId = null;
		}

		public override void OnEnter() {

			// On the regular path, the stored reference is read back from the manager's npc after
			// SetNpc has run.
			if (!temporary.Value) {
				CompanionManager.current.SetNpc(companionId.Value);

				if (storeCompanion != null) {
					storeCompanion.Value = CompanionManager.current.npc;
				}
			}
			else {
				// ForceSetNpc returns the spawned object, and that return value is stored instead
				// of the manager's npc field.
				GameObject spawnedCompanion = CompanionManager.current.ForceSetNpc(companionId.Value);

				if (storeCompanion != null) {
					storeCompanion.Value = spawnedCompanion;
				}
			}
			
			Finish();
		}
	}
}
