/*
 * Drives a character horizontally to a fixed point. OnStart records the initial heading, faces the
 * character that way and notes whether it starts within originError of the point. OnUpdate then
 * delegates to a PhysicsMoveController, or without one sets a horizontal rigidbody velocity until
 * the point's x is overshot.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.UnityTransform
{
	[TaskCategory("Advanced/Transform"), TaskDescription("Move to an exact Vector3 point (assumed stationary)")]
	public class MoveToPoint : Action
	{
		[SerializeField]
		private SharedVector3 targetPoint;
		[SerializeField]
		private SharedFloat speed;

		Vector3 heading;
		CharacterAPI character;
		Enemy.PhysicsMoveController mover;
		bool atStart;
		/// <summary>
		/// Radius of 0.5 units within which the start counts as already arrived; it is also passed
		/// to the mover as its tolerance.
		/// </summary>
		float originError = 0.5f;
		
		public override void OnAwake()
		{
			if (character == null)
				character = transform.GetComponent<CharacterAPI>();
			
			mover = transform.GetComponent<Enemy.PhysicsMoveController>();
		}

		public override void OnStart()
		{
			heading = targetPoint.Value - transform.position;

			if (character != null)
				character.SetFlip(heading.x > 0);

			atStart = Vector3.Distance(targetPoint.Value, transform.position) < originError;
		}

		public override TaskStatus OnUpdate()
		{
			//Use simple velocity if the mover component is absent
			if (mover == null)
			{
				// Arrival is judged by crossing the target's x in the direction fixed at OnStart,
				// not by distance, so y is ignored; starting at x 0 with a target at x 3, the task
				// ends once x exceeds 3.
				if (IsPassed(heading.x, transform.position, targetPoint.Value))
				{
					transform.rigidbody2D.velocity = new Vector2(0, transform.rigidbody2D.velocity.y);
					return TaskStatus.Success;
				}
				else
				{
					// Without this, a character that starts within originError but has not passed
					// the point would walk on until it crosses.
					if (atStart)
						return TaskStatus.Success;
				}

				//Move it, move it
				transform.rigidbody2D.velocity = new Vector2(speed.Value * character.Direction(), transform.rigidbody2D.velocity.y);
				return TaskStatus.Running;
			}
			
			if (mover.MoveToPoint(targetPoint.Value, speed.Value, originError))
				return TaskStatus.Success;

			return TaskStatus.Running;
		}

		/// <summary>
		/// Check if we've surpassed the end goal
		/// </summary>
		private bool IsPassed(float dir, Vector3 origin, Vector3 goal)
		{
			// A dir of exactly 0, meaning the point lies straight above or below, never counts as
			// passed.
			if (dir > 0 && origin.x > goal.x)
				return true;

			if (dir < 0 && origin.x < goal.x)
				return true;

			return false;
		}
	}
}
