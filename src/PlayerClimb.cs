/*
 * Action that holds the player on a ladder-like object. OnStart makes the rigidbody kinematic,
 * plays "Climb" and disables jumping in the animator. It also caches the object's x position and
 * collider y bounds, then clears the shared climbing variable. Each update either exits on jump,
 * restoring physics and playing "Jumping", or moves vertically and snaps the player onto the
 * cached bounds.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class PlayerClimb : Action {
	[SerializeField] private SharedTransform climbing;
	[SerializeField] private SharedBool jump;
	[SerializeField] private SharedFloat h;
	[SerializeField] private SharedFloat v;
	[SerializeField] private float climbSpeed;

	private Animator anim;

	/// <summary>
	/// Cached at start because the climbing variable is cleared right after reading.
	/// </summary>
	private float maxY;
	private float minY;
	private float posX;

	public override void OnAwake() {
		anim = GetComponent<Animator>();
	}

	public override void OnStart() {
		//forcing animations
		transform.rigidbody2D.isKinematic = true;
		
		anim.Play("Climb", 0);
		anim.SetBool("enableJump", false);
		
		//reading object data
		posX = climbing.Value.position.x;
		// Requires the climbing object to carry a 2D collider.
		minY = climbing.Value.collider2D.bounds.min.y;
		maxY = climbing.Value.collider2D.bounds.max.y;

		//resetting invocation flag
		climbing.Value = null;
	}

	public override TaskStatus OnUpdate() {
		if(jump.Value) {
			transform.rigidbody2D.isKinematic = false;
			anim.SetBool("enableJump", true);
			anim.Play("Jumping", 0);

			return TaskStatus.Success;
		}

		Vector3 pos = transform.position;

		// Stops only when pushing past an end: with maxY 5, y 4.95 and v 1 velocity becomes zero,
		// while v -1 still moves down.
		if(pos.y >= maxY - 0.1f && v.Value > 0) {
			transform.rigidbody2D.velocity = Vector2.zero;
		} else if(pos.y <= minY + 0.1f && v.Value < 0) {
			transform.rigidbody2D.velocity = Vector2.zero;
		} else {
			transform.rigidbody2D.velocity = new Vector2(0, v.Value * climbSpeed);
		}
		
		//lock lateral movemespeed
		pos.x = posX;
		
		//lock to ladder
		pos.y = Mathf.Clamp( pos.y, minY, maxY);
		
		//snapping to ladder
		transform.position = pos;
		
		// Climbing never ends except through the jump branch.
		return TaskStatus.Running;

	}
}
