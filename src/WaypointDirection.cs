/*
 * Component storing a facing direction, left or right.
 */
using UnityEngine;

public class WaypointDirection : MonoBehaviour {
	public FacingDirection direction;
}
