/*
 * Conditional that checks line of sight from an origin to a target in 2D. Targets closer than a
 * fixed minimum distance always count as seen. Otherwise a linecast filtered by the character's
 * whatIsVisible mask must first strike the target, within viewDistance.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Basic.Physics2d
{
	[TaskDescription("Verify a clear line of sight between two transforms")]
	[TaskCategory("Basic/Physics2d")]
	public class IsVisible : Conditional
	{
		[Tooltip("Starting point of vision check, if null 'self' is used")]
		[SerializeField] private SharedTransform origin;
		[Tooltip("End point of the vision check")]
		[SerializeField] private SharedTransform target;
		[Tooltip("How far can this entity see?")]
		[SerializeField] private SharedFloat viewDistance;

		/// <summary>
		/// Inside this radius the check succeeds without a linecast: at 1.5 units it succeeds even
		/// with a wall in between.
		/// </summary>
		private float minimalDistance = 2f;
		private CharacterAPI character;

		public override void OnAwake() {
			if(origin.Value == null) {
				// Replaces the shared variable itself with one holding this task's transform, once
				// at wake.
				origin = transform;
			}

			character = transform.GetComponent<CharacterAPI>();

		}


		public override TaskStatus OnUpdate() {
			Vector3 originPos = origin.Value.transform.position;
			Vector3 targetPos = target.Value.transform.position;

			if(Vector3.Distance(originPos, targetPos) < minimalDistance) {
				return TaskStatus.Success;
			}

	     	// Linecast returns the first collider on the mask between the two points, so anything
	     	// closer than the target blocks the view.
	     	RaycastHit2D hit = Physics2D.Linecast(originPos, targetPos, character.whatIsVisible);

	     	// Both tests are needed: the first hit must be the target itself, and its distance
	     	// from the origin must not exceed viewDistance. A hit at exactly viewDistance still
	     	// passes.
	     	if(hit.transform == target.Value.transform && hit.distance <= viewDistance.Value) {
	     		return TaskStatus.Success;
	     	}

	     	return TaskStatus.Failure;

		}

		public override void OnReset() {
			origin = null;
			target = null;
			viewDistance = null;
		}

	}

}
