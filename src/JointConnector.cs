/*
 * On start, copies the target's world position into the connected anchor of any HingeJoint2D or
 * DistanceJoint2D on this object.
 */
using UnityEngine;

public class JointConnector : MonoBehaviour {
	[SerializeField]
	private Transform target;

	void Start() {
		HingeJoint2D hinge = GetComponent<HingeJoint2D>();
		DistanceJoint2D distance = GetComponent<DistanceJoint2D>();

		if (hinge != null) {
			hinge.connectedAnchor = target.position;
		}
		if (distance != null) {
			distance.connectedAnchor = target.position;
		}
	}
}
