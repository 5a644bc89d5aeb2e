using UnityEngine;

/**
Ignores collisions when an enemy bumps into another similar being
**/
public class IgnoreCollision : MonoBehaviour {
	/// <summary>
	/// Only the other object's circle and box colliders are ignored, and only after the first
	/// contact has already happened.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D other) {
		//Don't collided with players
		if(other.gameObject.tag != "Player") {
			//Hit units that are part of this layer
			if(other.gameObject.layer == 9 || other.gameObject.layer == 15) {
				CircleCollider2D otherCircle = other.gameObject.GetComponent<CircleCollider2D>();
				BoxCollider2D otherBox = other.gameObject.GetComponent<BoxCollider2D>();
				if(otherCircle != null) {
					Physics2D.IgnoreCollision(otherCircle, collider2D);
				}
				if(otherBox != null) {
					Physics2D.IgnoreCollision(otherBox, collider2D);
				}
			}
		}
	}
}
