/*
 * Data for an idle spot: which faction and owner may use it, which animator state and facing to
 * play, for how long, and whether it is taken.
 */
using UnityEngine;

//Where NPCs should navigate to before executing idle animations
public class IdleWaypoint : MonoBehaviour {
	[Tooltip("What faction does this waypoint belong to?")]
	public FactionList faction;
	[Tooltip("Assign a unique owner to the idle point, unique IDs are assigned through an IdleWaypointNPC module")]
	public string uniqueOwner;
	[Tooltip("Animator state to fire when an entity interacts with this idle waypoint")]
	public string animatorStateName;
	[Tooltip("Is an NPC currently using this?")]
	public bool occupied;
	[HideInInspector]
	public PlayMakerFSM activeLogic;
	[Tooltip("Should a particular direction be enforced to execute this animation?")]
	public bool forceFacingDirection;
	public FacingDirection direction;
	[Tooltip("How long should an NPC interact with this item?")]
	public float interactTime = 5f;

	private void Awake() {
		// Takes the PlayMakerFSM on the same object, or null if there is none.
		activeLogic = GetComponent<PlayMakerFSM>();
	}
}
