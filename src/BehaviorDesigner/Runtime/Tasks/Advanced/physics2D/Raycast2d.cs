/*
 * Action that casts an unlimited-length 2D ray from an origin transform in a given direction. It
 * fails when nothing on the layer mask is hit. On a hit it writes the hit point into whichever of
 * the two optional store variables are assigned.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.physics2D {
	[TaskDescription("Store a collision point from a raycast2D. If nothing is collided, returns failure")]
	[TaskCategory("Advanced/physics2D")]
	public class Raycast2d : Action 
	{
		[Tooltip("Transform to fire the raycast from")]
		[SerializeField] [RequiredField] private SharedTransform origin;
		[SerializeField] [RequiredField] private SharedVector2 direction;
		[SerializeField] [RequiredField] private LayerMask whatIsCollision;
		[SerializeField]
		[Tooltip("Stores a Vector2 hit point")]
		private SharedVector2 storeVector2;
		[SerializeField] 
		[Tooltip("Stores a Vector3 hit point")]
		private SharedVector3 storeVector3;

		public override TaskStatus OnUpdate() 
		{
            // The origin's 3D position is narrowed to a Vector2, dropping z, and only colliders on
            // whatIsCollision are tested.
            RaycastHit2D hit = Physics2D.Raycast(origin.Value.position, direction.Value, Mathf.Infinity, whatIsCollision);

			// A RaycastHit2D with no collider means the ray hit nothing.
			if(hit.collider == null) {
				return TaskStatus.Failure;
			} else {
				if (storeVector2 != null) { storeVector2.Value = hit.point; }
				// The Vector2 hit point widens to a Vector3 with z set to 0.
				if (storeVector3 != null) { storeVector3.Value = hit.point; }
			}

			return TaskStatus.Success;

		}

		public override void OnReset() 
		{
			origin = null;
			direction = null;
			// A LayerMask of -1 has every bit set, so a reset task tests all layers.
			whatIsCollision = -1;
			storeVector2 = null;
			storeVector3 = null;
		}
	}
}
