using UnityEngine;

//This script solves a problem with pathfinding when dodgy items on the grid are being scanned
//Upon awake, Snap2D will force objects to position themselves within the given grid layout plus x:0.5, y:0.5
//For instance a grid of 400:400 will force an object to be placed at position 350.5:50.5 or 350.5:51.5  

public class SnapToGrid : MonoBehaviour {
	[SerializeField] private bool forceSnap = false;

	void Awake () {
		if (forceSnap && !IsSnap2D(1f)) {
			Debug.LogWarning(string.Format("'{0}' hiearchy item has not been snapped to the grid. Please align this item in the editor or disable force snap. Auto snap will be enforced.", gameObject.name));
			Snap2D();
		}
	}

	public void Snap2D() {
		transform.position = RoundVector3(transform.position);
	}

	public bool IsSnap2D(float units) {
		// Snapped means on the half between whole units, where RoundVector3 places objects.
		return ((transform.position.x - 0.5f) % units == 0) && ((transform.position.y - 0.5f) % units == 0);
	}

	public static Vector3 RoundVector3(Vector3 v) {
		// Example: (350.9, 51.2) becomes (350.5, 51.5). Z is dropped and becomes 0.
		return new Vector3(Mathf.Floor(v.x) + 0.5f, Mathf.Floor(v.y) + 0.5f);
	}
}
