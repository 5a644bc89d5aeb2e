/*
 * Action that waits briefly for a valid attack input. It succeeds when one arrives, fails at once
 * if alternate attack or jump is pressed, and fails when the delay runs out. An attack is valid as
 * a forward press in forward mode, as any press when no direction is required, or with the chosen
 * axis past a threshold. Horizontal input is mirrored so positive means the facing direction.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class PlayerInput : Action {
	private PlayerInputMonitor input;
	private PlayerAPI player;
	
	[SerializeField] private bool requireDirectionInput;
	[SerializeField] private float delay = 0.2f; // a little past input
	[SerializeField] private float inputThreshold = 0.7f;

	[SerializeField] private AxisDirection axis;
	[SerializeField] private PositiveNegative direction;

	/// <summary>
	/// Reset to delay on each start, then counted down in OnUpdate.
	/// </summary>
	private float delayCount;
	[SerializeField] private bool forwardInputPress;

	public override void OnAwake() {
		input = transform.GetComponent<PlayerInputMonitor>();
		player = transform.GetComponent<PlayerAPI>();
	}

	public override void OnStart() {
		delayCount = delay;


	}

	public override TaskStatus OnUpdate() {

		if(validInput()) {
			return TaskStatus.Success;
		} else if (input.attackAlt || input.jump) {
			return TaskStatus.Failure;
		}


		// Allows for a slight delay if they press the input button
		// just before they land on the ground or when the bird stops.
		delayCount -= Time.deltaTime;

		// The test is strict: a delay of 0.2 at 60 frames per second gives about 12 running
		// frames, and a count of exactly 0 still runs.
		if(delayCount < 0) {
			return TaskStatus.Failure;
		} else {

			return TaskStatus.Running;
		}
	}

	private bool validInput() {

		if(!input.attack)
			return false;
		
		// In forward mode only forwardPress decides; the axis and direction settings are ignored.
		if(forwardInputPress && input.forwardPress) {
			return true;
		} else if(forwardInputPress) {
			return false;
		}
		
		if (!requireDirectionInput) {
			return true;
		}

		if(axis == AxisDirection.x) {
			// Facing left negates hSpeed: -0.8 becomes 0.8, which passes a 0.7 threshold as a
			// forward push.
			float hSpeed = input.hSpeed * (IsXReverse() ? -1 : 1);

			if(direction == PositiveNegative.positive) {
				if(hSpeed > inputThreshold) 
					return true;
			} else {
				// The non-positive setting accepts either sign by comparing the absolute value.
				if(Mathf.Abs(hSpeed) > inputThreshold) 
					return true;
			}

		} else if(axis == AxisDirection.y) {
			if(direction == PositiveNegative.positive) {
				if(input.vSpeed > inputThreshold)
					return true;
			} else {
				if(Mathf.Abs(input.vSpeed) > inputThreshold)
					return true;
			}
		}        

		return false;
	}
	
	private bool IsXReverse() {
		
		if(!player.facingRight)
			return true;
		
		return false;
	}

}
