/*
 * Action that crouches the player only while grounded and crouch input is held. It sets the
 * animator's "Crouch" bool to match and succeeds while crouching, failing otherwise.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class PlayerCrouch : Action {
	private Animator anim;
	[SerializeField] private SharedBool crouch;

	private PlayerAPI player;

	public override void OnAwake() {
		anim = transform.GetComponent<Animator>();
		player = transform.GetComponent<PlayerAPI>();
	}

	public override TaskStatus OnUpdate() {
		if(player.grounded && crouch.Value) {
			// Velocity locking prevents sliding while crouching
			transform.rigidbody2D.velocity = new Vector2(0f, transform.rigidbody2D.velocity.y);

			anim.SetBool("Crouch", true);

			return TaskStatus.Success;
		} else {
			// Clears the animator flag on every non-crouch update so the pose ends as soon as
			// either condition drops.
			anim.SetBool("Crouch", false);
			return TaskStatus.Failure;
		}
	}
}
