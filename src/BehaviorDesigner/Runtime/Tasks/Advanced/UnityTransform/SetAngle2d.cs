/*
 * Rotates a transform in the 2D plane to point from angleBegin toward angleEnd, adding a
 * 180-degree y rotation when the object is mirrored by a negative x scale.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.UnityTransform
{
	[TaskCategory("Advanced/Transform"), TaskDescription("Set an angle with transform targets on a 2D plane. Takes into account 2D flips.")]
	public class SetAngle2d : Action
	{
		[Tooltip("Target to apply the rotation to. If null defaults to self."), SerializeField]
		private SharedTransform rotateTarget;

		[Tooltip("Origin of the angle. If null defaults to self."), SerializeField]
		private SharedTransform angleBegin;

		[SerializeField, Tooltip("End point of the angle.")]
		private SharedTransform angleEnd;

		public override void OnAwake()
		{
			// Defaults are written into the shared variables once at awake and are not reapplied
			// on later updates.
			if (rotateTarget.Value == null)
				rotateTarget.Value = transform;

			if (angleBegin.Value == null)
				angleBegin.Value = transform;
		}

		public override TaskStatus OnUpdate()
		{
			var difference = angleEnd.Value.position - angleBegin.Value.position;
			// Atan2 gives the angle from the positive x axis, converted to degrees between -180
			// and 180; a difference of (0, 1) gives 90.
			float angle = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;

			// lossyScale includes parent scales; the -0.1 threshold treats an x scale near zero as
			// unflipped.
			float facing = rotateTarget.Value.lossyScale.x < -0.1f ? 180f : 0f;

			rotateTarget.Value.rotation = Quaternion.Euler(0, facing, angle);

			return TaskStatus.Success;
		}

		public override void OnReset()
		{
			rotateTarget = null;
			angleBegin = null;
			angleEnd = null;
		}
	}
}
