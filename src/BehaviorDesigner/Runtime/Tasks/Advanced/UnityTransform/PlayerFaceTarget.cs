/*
 * Turns a PlayerAPI character to face a target by comparing the x positions of an origin, which
 * defaults to its own transform, and the target. It can optionally store the resulting facing.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.UnityTransform
{
	[TaskCategory("Advanced/Transform"), TaskDescription("Force facing direction to the target with a player controller")]
	public class PlayerFaceTarget : Action
	{
		[SerializeField, Tooltip("Origin of the direction check, defaults to 'self' if null")]
		private SharedTransform origin;
		[SerializeField, Tooltip("Target to update face direction against")]
		private SharedTransform target;
		[SerializeField, Tooltip("Optional storage of facingRight value")]
		private SharedBool storeFacingRight;

		PlayerAPI character;

		public override void OnAwake()
		{
			character = GetComponent<PlayerAPI>();
		}

		public override TaskStatus OnUpdate()
		{
			// The default is written back into the shared variable, so it stays for later ticks
			// and for other tasks that read it.
			if (this.origin.Value == null)
				this.origin.Value = transform;

			// A negative difference means the target lies to the right, so flip holds the wanted
			// facingRight value; equal x gives false.
			float dist = this.origin.Value.position.x - target.Value.position.x;
			var flip = dist < 0;

			// SetFlip is called only when the current facing differs from the wanted one.
			if (character.facingRight != flip)
				character.SetFlip();

			if (storeFacingRight != null)
				storeFacingRight.Value = character.facingRight;

			return TaskStatus.Success;
		}

		public override void OnReset()
		{
			origin = null;
			target = null;
		}
	}
}
