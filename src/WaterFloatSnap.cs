/*
 * Checks each physics step for water within 0.2 units of the object. When water is found and the
 * spring is disabled, it anchors the SpringJoint2D at the current world position and enables the
 * AxisLock. Nothing here disables them again.
 */
using UnityEngine;

[RequireComponent(typeof(SpringJoint2D))]
[RequireComponent(typeof(AxisLock))]
public class WaterFloatSnap : MonoBehaviour {
	[SerializeField]
	private LayerMask whatIsWater;
	
	private SpringJoint2D spring;
	private AxisLock axisLock;
	
	void Start () {
		spring = GetComponent<SpringJoint2D>();
		axisLock = GetComponent<AxisLock>();
	}

	void FixedUpdate () {
		// Not floating, make it float
		bool isInWater = Physics2D.OverlapCircle(transform.position, 0.2f, whatIsWater.value);
		if (!spring.enabled && isInWater) {
			spring.anchor = Vector2.zero;
			spring.connectedAnchor = transform.position;
			spring.enabled = true;
			axisLock.enabled = true;
		}
	}
}
