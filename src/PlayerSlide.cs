using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Action that samples the attack flag once at start. If set, it sets the player's local velocity
/// to slideForce horizontally while keeping the vertical speed. OnUpdate reports Success for a
/// started slide and Failure otherwise.
/// </summary>
public class PlayerSlide : Action {
    [SerializeField] private SharedBool attack;
	[SerializeField] private float slideForce = 15;

    private bool slide;
	private PlayerAPI player;

	public override void OnAwake() {
		player = transform.GetComponent<PlayerAPI>();
		}

	public override void OnStart() {
		// Captured once so the result stays fixed while the task runs.
		slide = attack.Value;

		if(slide) {
			player.LocalVelocity(new Vector2(slideForce, transform.rigidbody2D.velocity.y));
		}
	}

	public override TaskStatus OnUpdate() {
		return slide ? TaskStatus.Success: TaskStatus.Failure;
	}
}
