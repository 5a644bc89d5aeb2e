using UnityEngine;

public class SwitchDoorwayUp : MonoBehaviour {
	private Vector3 origin;
	private UniqueId id;
	public bool isUp = false;

	[SerializeField] [Tooltip("Helps update the pathfinding map without a complete refresh")] private Pathfinding.GraphUpdateScene2d pathModifier;
	[SerializeField] [Tooltip("How fast should the gate move?")] private float speed = 2f;	//How much should it take for half a unit to move

	void Awake() {
		origin = transform.position;
		id = GetComponent<UniqueId>();
		// The saved state overrides the inspector default at load time.
		isUp = PlayerPrefsExt.GetBool(id.uniqueId, isUp);
		if (isUp) { ForceUp(); }
	}

	//By pass animation states at the beginning of the level to detect the last known state
	//Force position to the very top of the doorway to the ceiling inside
	void ForceUp() {
		Vector3 top = transform.position;
		top.y = origin.y + collider2D.bounds.size.y;
		transform.position = top;
		isUp = true;
		pathModifier.setWalkability = true;
		pathModifier.Apply();
	}

	void ForceDown() {
		transform.position = origin;
		isUp = false;
		pathModifier.setWalkability = false;
		pathModifier.Apply();
	}

	void MoveUp() {
		//Collider name is top because it's rotated 90 degrees in the inspector
		float up = origin.y + collider2D.bounds.size.y;
		// Fraction of the full travel left, so the tween time is scaled to match. Example:
		// half-way up with speed 2 gives 1 second.
		float movementNeeded = (up - transform.position.y) / collider2D.bounds.size.y;
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject, iTween.Hash("y", up, "time", movementNeeded * speed, "easeType", iTween.EaseType.linear));
		isUp = true;
		PlayerPrefsExt.SetBool(id.uniqueId, true);
		pathModifier.setWalkability = true;
		pathModifier.Apply();
	}

	void MoveDown() {
		// Negated so the time stays positive when moving down.
		float movementNeeded = ((origin.y - transform.position.y) / collider2D.bounds.size.y) * -1;
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject, iTween.Hash("y", origin.y, "time", movementNeeded * speed, "easeType", iTween.EaseType.linear));
		isUp = false;
		PlayerPrefsExt.SetBool(id.uniqueId, false);
		pathModifier.setWalkability = false;
		pathModifier.Apply();
	}

	private void TogglePosition() {
		if (isUp) {
			MoveDown();
		}
		else {
			MoveUp();	
		}
	}

	private void OnSwitchEnter() {
		TogglePosition();
	}
	
	/// <summary>
	/// Both switch events toggle, so each interaction flips the gate.
	/// </summary>
	private void OnSwitchExit() {
		TogglePosition();
	}
}
