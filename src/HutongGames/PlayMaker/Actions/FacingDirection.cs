/*
 * Compares the owner's position with a target's position along one chosen axis and fires
 * positiveEvent or negativeEvent based on the sign, then finishes in the same frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory(ActionCategory.GameObject)]
	[Tooltip("Returns a Vector3 indicating the direction to the target in the form of 1 (up the axis) or -1 (down the axis). Example result (-1, 1, -1). Note that this will never return 0 for parallel")]
	public class FacingDirection : FsmStateAction {
		[Tooltip("Direction will be relative to this origin point")]
		[RequiredField]
		public FsmOwnerDefault originPoint;

		[Tooltip("Target GameObject to measure direction from")]
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmGameObject targetPoint;

		[Tooltip("Axis to evaluate")]
		[RequiredField]
		public AxisPoint axisPoint;

		[Tooltip("Event fired when axis evaluates positive")]
		public FsmEvent positiveEvent;

		[Tooltip("Event fired when axis evaluates negative")]
		public FsmEvent negativeEvent;

		public override void Reset() {
			originPoint = null;
			targetPoint = null;
			axisPoint = AxisPoint.x;
			positiveEvent = null;
			negativeEvent = null;
		}

		public override void OnEnter() {
			EvalDirection();

			Finish();
		}

		void EvalDirection() {
			GameObject origin = Fsm.GetOwnerDefaultTarget(originPoint);
			// A missing target logs an error and returns without firing either event, but OnEnter
			// still calls Finish.
			if (targetPoint.Value == null) {
				LogError("FaceingDirection target is empty");
				return;
			}

			// The difference is origin minus target, so positive means the origin lies further
			// along the axis. For example, an origin at x=5 and a target at x=2 give diff.x=3 and
			// fire positiveEvent.
			Vector3 diff = (origin.transform.position - targetPoint.Value.transform.position);
			// Starts at 1, so any axisPoint other than x, y or z fires positiveEvent.
			int result = 1;

			if (axisPoint == AxisPoint.x) {
				// The comparison is strictly greater than zero, so equal coordinates (diff 0) give
				// -1 and fire negativeEvent.
				result = diff.x > 0 ? 1 : -1;
			}
			else if (axisPoint == AxisPoint.y) {
				result = diff.y > 0 ? 1 : -1;
			}
			else if (axisPoint == AxisPoint.z) {
				result = diff.z > 0 ? 1 : -1;
			}

			if (result == 1) {
				Fsm.Event(positiveEvent);
			}
			else {
				Fsm.Event(negativeEvent);
			}
		}
	}
}
