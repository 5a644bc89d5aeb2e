using UnityEngine;
using System.Collections.Generic;

/*
Attached to a trigger collider to force a list of colliders to bypass any
collisions from that source w/ the same collider group
*/
public class IgnoreCollisionTargets : MonoBehaviour {
	[SerializeField]
	[Tooltip("List of 2d box colliders to compare against")]
	private List<BoxCollider2D> boxTargets;
	[SerializeField]
	[Tooltip("List of 2d circle colliders to compare against")]
	private List<CircleCollider2D> circleTargets;
	[Tooltip("List of layers that will be targeted, leave blank to include all"), SerializeField]
	private List<string> searchLayers;
	[Tooltip("List of tags that will still collide with objects, leave blank to include all"), SerializeField]
	private List<string> ignoreTags;

	private void OnTriggerEnter2D(Collider2D other) {
		//Checks if search layers contain target
		string layerName = LayerMask.LayerToName(other.gameObject.layer);
		if(searchLayers.Count > 0 && !searchLayers.Contains(layerName)) {
			return;
		}
		// Objects with a listed tag keep colliding; an empty list excludes no tag.
		if(ignoreTags.Count > 0 && ignoreTags.Contains(other.tag)) {
			return;
		}

		//Ignore collisions from collider in reverse with all assigned collider targets
		foreach(BoxCollider2D b in boxTargets) {
			Physics2D.IgnoreCollision(other, b);
		}

		foreach(CircleCollider2D c in circleTargets) {
			Physics2D.IgnoreCollision(other, c);
		}
	}
}
