/*
 * Overwrites the chosen axes of a Rigidbody2D velocity from shared floats and leaves the other
 * axis unchanged. The body is looked up once at awake, on the target object or on the task's own
 * object when the target is null. Without a body, each update logs a warning and fails.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.UnityRigidbody2D
{
	/// <summary>
	/// Sets a rigidbody velocity using floats for finer control, the default task uses Vector2s
	/// </summary>
	[TaskDescription("Sets the velocity of the Rigidbody2D with float values so individual params can be overriden"), TaskCategory("Advanced/Rigidbody2D")]
	public class SetVelocityByFloat : Action
	{
		[Tooltip("The GameObject that the task operates on. If null the task GameObject is used.")]
		public SharedGameObject targetGameObject;

		[Tooltip("Set the x axis"), SerializeField]
		private SharedBool setXAxis;
		[Tooltip("Set the y axis"), SerializeField]
		private SharedBool setYAxis;
		[Tooltip("The x axis velocity"), SerializeField]
		private SharedFloat x;
		[Tooltip("The y axis velocity"), SerializeField]
		private SharedFloat y;

		private UnityEngine.Rigidbody2D targetRigidbody2D;

		public override void OnAwake()
		{
			// GetDefaultGameObject supplies the fallback to the task's own object when
			// targetGameObject is null.
			targetRigidbody2D = GetDefaultGameObject(targetGameObject.Value).GetComponent<UnityEngine.Rigidbody2D>();
		}

		public override TaskStatus OnUpdate()
		{
			if (targetRigidbody2D == null)
			{
				Debug.LogWarning("Rigidbody2D is null");
				return TaskStatus.Failure;
			}

			// Starting from the current velocity keeps any axis that is not set; velocity (3, -9)
			// with setXAxis true and x 0 becomes (0, -9), so a fall continues.
			Vector2 velocity = targetRigidbody2D.velocity;
			if (setXAxis.Value)
				velocity.x = x.Value;
			if (setYAxis.Value)
				velocity.y = y.Value;

			targetRigidbody2D.velocity = velocity;

			return TaskStatus.Success;
		}

		// Reset the public variables
		public override void OnReset()
		{
			// Default fields
			targetGameObject = null;

			//Overrides
			x = null;
			y = null;
			setXAxis = null;
			setYAxis = null;
		}
	}
}
