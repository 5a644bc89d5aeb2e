/*
 * Action that plays a waypoint's animation for its interact time. OnStart reads the IdleWaypoint
 * component from the waypoint and can flip the character to the required side. It then plays the
 * named animator state and enables a PlayMakerFSM on the waypoint if one exists. OnUpdate counts
 * the time down and switches back to "Idle" when it runs out.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Plays an animator with a name from Waypoint
/// </summary>
public class PlayWaypoint : Action {
	[SerializeField] private SharedTransform waypoint;

	private IdleWaypoint waypointData;

	private Animator anim;
	private CharacterAPI character;
	/// <summary>
	/// Seconds left, seeded from interactTime on each start.
	/// </summary>
	private float delay;

	public override void OnAwake() {
		anim = transform.GetComponent<Animator>();
		character = transform.GetComponent<CharacterAPI>();
	}

	public override void OnStart() {
		waypointData = waypoint.Value.GetComponent<IdleWaypoint>();
		delay = waypointData.interactTime;

		// Flips only when the character's Direction value disagrees with the requested side; other
		// combinations leave it unchanged.
		if(waypointData.forceFacingDirection) {
			int characterDirection = character.Direction();

			if(characterDirection == -1 && waypointData.direction == FacingDirection.Right) {
				character.SetFlip();
			} else if(characterDirection == 1 && waypointData.direction == FacingDirection.Left) {
				character.SetFlip();
			}

		}


		anim.Play(waypointData.animatorStateName);

		var waypointFSM = waypoint.Value.GetComponent<PlayMakerFSM>();
		if(waypointFSM != null) {
			waypointFSM.enabled = true;
		}
	}

	public override TaskStatus OnUpdate() {
		// With an interactTime of 1.5 at 60 frames per second the task runs about 90 frames. An
		// interactTime of 0 finishes on the first update.
		delay -= Time.deltaTime;

		if(delay > 0) {
			return TaskStatus.Running;
		} else {
			anim.Play("Idle");
			return TaskStatus.Success;
		}
	}


}
