/*
 * Behavior tree action that turns a character toward a target along the x axis. Each update
 * compares the x positions of an origin, falling back to the task's own transform, and the target.
 * It passes the resulting flip flag to the CharacterAPI fetched once in OnAwake and always
 * succeeds.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.UnityTransform {
	[TaskCategory("Advanced/Transform")]
	[TaskDescription("Force facing direction to the target")]
	public class FaceTarget : Action {
		[Tooltip("Origin of the direction check, defaults to 'self' if null")]
		[SerializeField] private SharedTransform origin;
		[Tooltip("Target to update face direction against")]
		[SerializeField] private SharedTransform target;

		// kinda hacky
		private CharacterAPI character;

		public override void OnAwake() {

			character = GetComponent<CharacterAPI>();
			
		}
		public override TaskStatus OnUpdate() {
			if(origin.Value == null) {
				// Writing into the shared variable makes the fallback persist, so later updates
				// skip this branch.
				origin.Value = transform;
			}

            float dist = origin.Value.position.x - target.Value.position.x;

            // Origin left of target gives a negative difference: origin x 2 and target x 5 give
            // -3, so flip is true. Equal x gives false.
            bool flip = dist < 0;

            character.SetFlip(flip);

			return TaskStatus.Success;

		}

		public override void OnReset() {
			origin = null;
			target = null;
		}

	}

}
