/*
 * Sets up one end of a stair. When the player's circle collider enters, the listed sliders are
 * detached, the player's body is attached to this slider joint and the joint is passed to the
 * stair monitor. On exit the joint is detached, and jumping is disabled only if the monitor still
 * holds this joint.
 */
using UnityEngine;
using System.Collections.Generic;

public class StairEntrance : MonoBehaviour {
	private SliderJoint2D sliderJoint;
	[Tooltip("Opposite point to compare against")] [SerializeField] private Transform oppositePoint;
	[Tooltip("Slider joint components to disconnect OnTriggerEnter2D")] [SerializeField] private List<SliderJoint2D> removeSliderJoints;
	private Stairs stairs;

	void Awake() {
		sliderJoint = GetComponent<SliderJoint2D>();
		bool right = IsFacingRight();
		// Requires a Stairs component somewhere under the grandparent.
		stairs = transform.parent.parent.GetComponentInChildren<Stairs>();

		//Place the entrance on the necessary side of the trigger to match direction
		if (right) {
			// Example: a collider 2 units wide that faces right gets local x of -0.5, and one that
			// faces left gets 0.5.
			transform.localPosition = new Vector3 (collider2D.bounds.size.x / 4f * -1 , 0, 0);
		} else {
			transform.localPosition = new Vector3 (collider2D.bounds.size.x / 4f , 0, 0);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		// GetType must be exactly CircleCollider2D, so the player's other colliders are ignored.
		if (other.tag == "Player" && other.GetType() == typeof(CircleCollider2D)) {
			//Disconnect all sliders
			foreach (SliderJoint2D each in removeSliderJoints) {
				each.connectedBody = null;
			}

			sliderJoint.connectedBody = other.rigidbody2D;
			stairs.stairMonitor.SetStairs(sliderJoint);
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.tag == "Player" && other.GetType () == typeof(CircleCollider2D)) {
			sliderJoint.connectedBody = null;
			if (stairs.stairMonitor.sliderJoint == sliderJoint) {
				stairs.stairMonitor.DisableJump();
			}
		}
	}

	bool IsFacingRight() {
		// The entrance faces right when the opposite point's x is greater than or equal to this
		// one's.
		return ((transform.position - oppositePoint.position).x > 0) ? false : true;
	}
}
