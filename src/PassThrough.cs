/*
 * When a collider on the CharacterA layer enters this trigger, it stops colliding with the
 * parent's box and circle colliders. The player is excluded, and nothing here turns the collision
 * back on.
 */
using UnityEngine;

public class PassThrough : MonoBehaviour {

	BoxCollider2D box;
	CircleCollider2D circle;

	void Awake() {
		box = transform.parent.GetComponent<BoxCollider2D>();
		circle = transform.parent.GetComponent<CircleCollider2D>();
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (LayerMask.LayerToName(other.gameObject.layer) != "CharacterA" || other.tag == "Player") {
			return;
		}
		Physics2D.IgnoreCollision(other, box);
		Physics2D.IgnoreCollision(other, circle);
	}
}
