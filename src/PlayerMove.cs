/*
 * Action that sets the player's horizontal velocity from a move input and always succeeds. Input
 * below a dead zone stops horizontal motion. Below the player's max speed, velocity is set to
 * input times max speed. At or above it, the speed is kept and only its sign follows the input.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Both acceleration and movement
/// </summary>
public class PlayerMove : Action {
	private PlayerAPI player;
	[SerializeField] private SharedFloat move;
	/// <summary>
	/// Dead zone on the absolute input: 0.05 stops the player while 0.1 moves.
	/// </summary>
	[SerializeField] private float minSpeed = 0.1f;

	public override void OnAwake() {
		player = transform.GetComponent<PlayerAPI>();
	}

	public override TaskStatus OnUpdate() {

		// Don't allow tiny accelerations from controller stick
		if(Mathf.Abs(move.Value) < minSpeed) {
			transform.rigidbody2D.velocity = new Vector2(0, transform.rigidbody2D.velocity.y);
			return TaskStatus.Success;
		}
		
		float x = transform.rigidbody2D.velocity.x;
		
		// Accelerate up
		if(Mathf.Abs(x) < player.maxSpeed) {
			// Input 0.5 with maxSpeed 8 gives 4; earlier speed is discarded.
			x = move.Value * player.maxSpeed;
		} else {
			// Keep original trajectory
			x = Mathf.Abs(x) * posNeg(move.Value);
		}

		transform.rigidbody2D.velocity = new Vector2(x, transform.rigidbody2D.velocity.y);
		return TaskStatus.Success;
	}
	
	private int posNeg(float val) {
		// Zero maps to -1, but zero input is caught by the dead zone whenever minSpeed is
		// positive.
		return val > 0 ? 1 : -1;
	}
}
