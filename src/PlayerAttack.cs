/*
 * Action that performs one player attack. OnStart may update facing from horizontal input, loads
 * the hitbox with damage and knockback, and sets the player's velocity. It then restarts the
 * attack animation and clears the shared skipAttack flag. OnUpdate waits until the animator
 * reports the attack state, then keeps running until that state ends or skipAttack turns true.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class PlayerAttack : Action {
	[SerializeField] private int baseDamage = 1;
	[SerializeField] private Vector2 playerVelocity;
	[SerializeField] private Vector2 hitVelocity;
	[SerializeField] private bool disableDirectionUpdate;
	[SerializeField] private string animatorState;
	
	private Animator anim;
	private TriggerHitBox hitbox;
	private PlayerAPI player;
	private Behavior behavior;
	private PlayerInputMonitor input;

	/// <summary>
	/// Guards against the frame before Animator.Play takes effect, when state info still shows the
	/// previous state and would end the task at once.
	/// </summary>
	private bool startedPlaying;

	private SharedBool skipAttack;

	public override void OnAwake() {
		// Includes inactive children and takes index 0, so at least one TriggerHitBox must exist.
		hitbox = transform.GetComponentsInChildren<TriggerHitBox>(true)[0];
		anim = transform.GetComponent<Animator>();
		player = transform.GetComponent<PlayerAPI>();
		behavior = GetComponent<Behavior>();
		skipAttack = behavior.GetVariable("skipAttack") as SharedBool;
		input = transform.GetComponent<PlayerInputMonitor>();
	}

	public override void OnStart() {

		if(!disableDirectionUpdate)
			player.UpdateFlip(input.hSpeed);
		
		hitbox.Clear();
		hitbox.force = hitVelocity;
		hitbox.damage = baseDamage;
		player.LocalVelocity(playerVelocity);
		// Layer -1 and normalized time 0 restart the state from its start even if it is already
		// playing.
		anim.Play(animatorState, -1, 0);
		startedPlaying = false;

		// Cleared each start so a skip request from an earlier attack cannot end this one.
		skipAttack.Value = false;
	}

	public override TaskStatus OnUpdate() {
		var state = anim.GetCurrentAnimatorStateInfo(0);
	
		if(startedPlaying == false) {
			if(state.IsName(animatorState)) {
				startedPlaying = true;
			}

			return TaskStatus.Running;
		}


		// Ends when the animator has left the attack state or another task has set skipAttack.
		if(!state.IsName(animatorState) || skipAttack.Value) {
			return TaskStatus.Success;
		}

		return TaskStatus.Running;
	}
}
