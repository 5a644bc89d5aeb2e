/*
 * Waypoint whose owner is found by comparing an object name with ownerName.
 */
using UnityEngine;

public class InterestWaypoint : MonoBehaviour {
	public string animatorStateName;
	[Tooltip("Compared against the GameObject's name"), SerializeField]
	private string ownerName;
	[Tooltip("Should a particular direction be enforced to execute this animation?")]
	public bool forceFacingDirection;
	public FacingDirection direction;
	public float distance = 7f;

	public bool IsOwnerName(string name) {
		// Removes every "(Clone)", so "Guard(Clone)" compares as "Guard".
		name = name.Replace("(Clone)", string.Empty);
		return name == ownerName;
	}
}
