/*
 * Spawns one copy of the familiar prefab a unit above this object on Start. That copy is destroyed
 * with this object, hidden while it is disabled and shown again when it is re-enabled.
 */
using UnityEngine;

namespace Companion {
	public class SummonFamiliar : MonoBehaviour {

		[SerializeField] private GameObject familiar;
		private GameObject familiarRef;

		void Start() {
			familiarRef = (GameObject)Instantiate(familiar);
			familiarRef.transform.position = transform.position + Vector3.up;
		}

		void OnDestroy() {
			if (familiarRef != null) {
				Destroy (familiarRef);
			}
		}

		void OnDisable() {
			if (familiarRef != null) {
				familiarRef.SetActive(false);
			}
		}

		/// <summary>
		/// OnEnable runs before Start on the first enable, so familiarRef is still null then and
		/// nothing happens.
		/// </summary>
		void OnEnable() {
			if (familiarRef != null) {
				familiarRef.SetActive(true);
			}
		}
	}
}
