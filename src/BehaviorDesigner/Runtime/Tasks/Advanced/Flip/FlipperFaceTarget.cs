/*
 * Each tick, this behavior tree action turns the Flipper on its own object toward a shared target
 * transform, then reports success at once.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Flip
{
	[TaskDescription("Force facing direction to the target"), TaskCategory("Advanced/Flipper")]
	public class FlipperFaceTarget : Action
	{
		[SerializeField, Tooltip("Target to update face direction against")]
		private SharedTransform target;

		Flipper flip;

		public override void OnAwake()
		{
			// Looked up once at awake; OnUpdate expects a Flipper on the same object.
			this.flip = GetComponent<Flipper>();
		}

		public override TaskStatus OnUpdate()
		{
			flip.FaceTarget(target.Value);
			return TaskStatus.Success;
		}

		public override void OnReset()
		{
			target = null;
		}
	}
}
