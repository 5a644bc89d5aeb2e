/*
 * Reads the marker positions of the child Stairs. It returns the stair's left or right endpoint
 * rounded to whole units, or a padded box around both markers.
 */
using UnityEngine;
using Pathfinding;

public class StairsController : MonoBehaviour {
	private Stairs trigger;

	void Awake() {
		trigger = GetComponentInChildren<Stairs>();
	}

	public Vector3 GetLeftStartPoint() {
		Vector3 start = trigger.startPoint.position;
		Vector3 end = trigger.endPoint.position;
		// When both x values are equal, the end point is chosen.
		Vector3 point = start.x < end.x ? start : end;
		//Ensure both X and Y are divisable by 0.5
		point.x = Mathf.Round(point.x);
		// Mathf.Round gives whole numbers. Example: (3.4, 2.6) becomes (3, 3).
		point.y = Mathf.Round(point.y);
		return point;
	}

	public Vector3 GetRightStartPoint() {
		Vector3 start = trigger.startPoint.position;
		Vector3 end = trigger.endPoint.position;
		Vector3 point = start.x > end.x ? start : end;
		//Ensure both X and Y are divisable by 0.5
		point.x = Mathf.Round(point.x);
		point.y = Mathf.Round(point.y);
		return point;
	}

	public Bounds GetBoundary(float padding = 1.0f) {
		Vector3 start = trigger.startPoint.position;
		Vector3 end = trigger.endPoint.position;
		Vector3 center = Vector3.Lerp(start, end, 0.5f);
		// The padding is doubled so each side gets the full padding, and the same value pads y
		// too. Example: start (0,0), end (4,2) and padding 1 give center (2,1) and size (6,4).
		float paddingX = padding * 2;
		Vector3 size = new Vector3(Mathf.Abs(start.x - end.x) + paddingX, Mathf.Abs(start.y - end.y) + paddingX);
		return new Bounds(center, size);
	}
}
