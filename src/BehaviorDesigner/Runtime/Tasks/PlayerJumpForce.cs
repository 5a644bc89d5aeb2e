/*
 * Action that applies an upward force of the player's jumpForce with no ground check. It sets
 * PlayerJump's static jumping flag, plays the shared jump sound, and always succeeds.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskDescription("Force a jump from anywhere regardeless of location")]
	[TaskCategory("Advanced/Player")]
	public class PlayerJumpForce : Action
	{

		private PlayerAPI player;
		
		public override void OnAwake()
		{
			player = transform.GetComponent<PlayerAPI>();
		}
		
		public override TaskStatus OnUpdate()
		{
			transform.rigidbody2D.AddForce(new Vector2(0, player.jumpForce));
			// This static flag is shared with PlayerJump, whose own jump is then held off until
			// PlayerJump clears it.
			PlayerJump.jumping = true;

			PlayerJump.JumpSound(transform);

			return TaskStatus.Success;
		}
		
	}
}
