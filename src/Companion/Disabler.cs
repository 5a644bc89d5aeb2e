/*
 * Despawns companions for as long as an object with hideAll set exists. Awake disables them on the
 * current manager, and OnDestroy re-enables them, which respawns the last chosen NPC. If the
 * manager hasn't woken before this Awake, nothing happens either way.
 */
using UnityEngine;

namespace Companion {
	[AddComponentMenu("Companion/Disabler")]
	public class Disabler : MonoBehaviour {

		[SerializeField] private bool hideAll;
		CompanionManager manager;

		void Awake() {
			manager = CompanionManager.current;

			if (hideAll && manager != null) {
				CompanionManager.current.DisableNpcs(true);
			}
		}

		void OnDestroy() {
			if (manager == null) return;
			if (hideAll) {
				CompanionManager.current.DisableNpcs(false);	
			}
		}
	}
}
