/*
 * Stores the current map scene in the static lastScene whenever a Player-tagged collider enters
 * this trigger.
 */
using UnityEngine;

public class RespawnMonitor : MonoBehaviour {
	public static string lastScene = "BattlefieldC";
	public static string location = "Respawn";

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") { lastScene = MapApi.current.currentScene; }
	}
}
