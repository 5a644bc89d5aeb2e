/*
 * Action whose work happens in OnStart. It jumps when input is held, the player is grounded and no
 * jump is in progress. Releasing while rising faster than 3 cuts vertical speed to 2, and the
 * static jumping flag clears on release or when neither input is set. OnUpdate always succeeds.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class PlayerJump : Action {
	private PlayerAPI player;
	/// <summary>
	/// Static, so one flag is shared by every PlayerJump task and by PlayerJumpForce.
	/// </summary>
	public static bool jumping = false;
	[SerializeField] private SharedBool inputJump;
	[SerializeField] private SharedBool inputJumpRelease;

	public override void OnAwake() {
		player = transform.GetComponent<PlayerAPI>();
		}


	public override void OnStart() {
		if(inputJump.Value && player.grounded && !jumping) {
			transform.rigidbody2D.AddForce(new Vector2(0, player.jumpForce));
			JumpSound(transform);
			jumping = true;
		}
		
		// Shortens a jump on release: vertical speed 8 becomes 2, while 2.5 is left alone.
		if (inputJumpRelease.Value &&
		    transform.rigidbody2D.velocity.y > 3) {
			transform.rigidbody2D.velocity = new Vector2 (transform.rigidbody2D.velocity.x, 2);
		}
		
		// Holding jump keeps the flag set, so another jump needs a frame with release or no input
		// first.
		if(inputJumpRelease.Value || (!inputJump.Value && !inputJumpRelease.Value)) {
			jumping = false;
		}
		
	}

	public static void JumpSound(Transform t) {
		// Plays the MasterAudio sound "jump" at the given transform.
		MasterAudio.PlaySound3DAndForget("jump", t);
	}

	public override TaskStatus OnUpdate() {
		return TaskStatus.Success;
	}
}
