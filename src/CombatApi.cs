/*
 * Tracks whether combat is on. Begin turns it on. Unless forced, Update polls for objects with the
 * enemy tag every pollDelay seconds and ends combat once none remain.
 */
using UnityEngine;

public class CombatApi : MonoBehaviour {

	public bool on;
	bool force;

	private float delay;
	private float pollDelay = .3f;

	[SerializeField] private string enemyTag;

	public void Begin(bool force=false) {
		this.force = force;
		on = true;
	}

	public void End() {
		on = false;
		force = false;
	}

	void Update() {
		// Forced combat never ends on its own; only End stops it.
		if (!on || force) return;

		// Counts down between polls, so at most one tag search runs per pollDelay seconds (0.3 s
		// by default).
		delay -= Time.deltaTime;
		if (delay > 0) return;
		delay = pollDelay;

		if (!IsEnemy()) {
			End();
		}
	}

	private bool IsEnemy() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag);
		if (enemies.Length > 0) {
			return true;
		}
		return false;
	}
}
