using UnityEngine;

//Should be assigned to any NPC that will utilize idle waypoints
public class IdleWaypointNPC : MonoBehaviour {
	[Tooltip("What faction idle points may this character interact with")]
	public FactionList faction;
	[Tooltip("Unique identifier used to find very specific waypoints")]
	public string uniqueName;
}
