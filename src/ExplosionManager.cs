/*
 * Destroys its own GameObject, with all its components and children, when Remove runs.
 */
using UnityEngine;

public class ExplosionManager : MonoBehaviour {
	private void Remove() {
		Destroy(this.gameObject);
	}
}
