/*
 * Conditional that measures the 3D distance between an origin and a target. It succeeds only when
 * that distance is strictly greater or strictly less than the threshold, depending on the chosen
 * compare mode. A missing origin falls back to the task's own transform.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityTransform
{
	[TaskDescription("Test distance between two transforms")]
	[TaskCategory("Basic/Transform")]
	public class IsDistance : Conditional
	{
		[Tooltip("Leave blank for self")]
		[SerializeField] private SharedTransform origin;
		[SerializeField] private SharedTransform target;
		[Tooltip("How far away in Unity units")]
		[SerializeField] private SharedFloat distance;

		[Tooltip("How to compare the total distance against mentioned distance. Example TotalDist > Dist")]
		[SerializeField] private MeasureDirection compare;

		public override TaskStatus OnUpdate() {

			// Two cases are handled: a missing variable is replaced outright, while an existing
			// variable with an empty value gets this transform written into it, which persists.
			if(origin == null) {
				origin = transform;
			} else if(origin.Value == null) {
				origin.Value = transform;
			}

			// Uses full 3D distance, so a z offset also counts.
			float dist = Vector3.Distance(origin.Value.position, target.Value.position);

			// Both comparisons are strict: a distance of exactly 5 against a threshold of 5 fails
			// in either mode.
			if(compare == MeasureDirection.GreaterThan && dist > distance.Value) {
				return TaskStatus.Success;
			} else if(compare == MeasureDirection.LessThan && dist < distance.Value) {
				return TaskStatus.Success;
			}

			return TaskStatus.Failure;

		}

		public override void OnReset() {
			origin = null;
			target = null;
			distance = null;
			compare = MeasureDirection.GreaterThan;
		}

		/// <summary>
		/// Only these two modes exist; any other value falls through to Failure.
		/// </summary>
		private enum MeasureDirection {
			GreaterThan,
			LessThan
		}
	}

}
