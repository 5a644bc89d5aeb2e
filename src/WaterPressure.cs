/*
 * Applies fake buoyancy to WaterFloat objects inside this trigger. Enter and exit add or remove
 * them from the list and set their floating flag. FixedUpdate then pushes each one up at its float
 * point, with a force that grows with how far that point sits below the item's own water level.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaterPressure : MonoBehaviour {
	// What you want to float
	private List<WaterFloat> items;

	private Vector3 topCenter;
	private float maxDepth = 1f;
	
	void Awake () {
		items = new List<WaterFloat>();
		topCenter = transform.position + transform.up;
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (other.GetComponent<WaterFloat>() == null) {
			return;
		}

		WaterFloat item = other.GetComponent<WaterFloat>();
		items.Add(item);
		item.floating = true;
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.GetComponent<WaterFloat>() == null) {
			return;
		}
		
		WaterFloat item = other.GetComponent<WaterFloat>();
		items.Remove(item);
		item.floating = false;
	}

	// Simulate floating
	void FixedUpdate () {
		for (int i = 0, itemCount = items.Count; i < itemCount; i++) {
			if (items[i] == null) {
				continue;
			}
			
			Vector3 floatCenter = items[i].transform.position +
				items[i].transform.TransformDirection(items[i].floatCenterOffset);
			// waterLevel comes from each item, not from this trigger. With gravityScale 1, a point
			// 0.1 below the level and floatHeight 0.225, this gives 1 + 0.44 = 1.44. At
			// gravityScale times floatHeight above the level it reaches zero, and no force
			// applies.
			float floatPower = items[i].rigidbody2D.gravityScale -
				(floatCenter.y - items[i].waterLevel) / items[i].floatHeight;
			
			if (floatPower > 0f) {
				// Fake buoyancy
				Vector3 buoyancy = -Physics2D.gravity *
					(floatPower - items[i].rigidbody2D.velocity.y + items[i].damping);
				
				// Apply buoyancy
				items[i].rigidbody2D.AddForceAtPosition(buoyancy, floatCenter);
			}
				
		}
	}
	
	float GetDepth(WaterFloat target) {
		Vector3 point = target.transform.position + target.transform.up;
		point.y -= target.floatHeight;
		float diff = topCenter.y - point.y;
		
		if (diff < 0) {
			return 0;
		}
		
		return Mathf.Min(diff, maxDepth);
	}
}
