// Stand-in for PlayMaker's stock MoveTowards action: each frame it moves the object at up to
// maxSpeed units a second towards the target object (targetPosition is then an offset from it)
// or towards targetPosition, and finishes within finishDistance of that point.
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Transform)]
	public class MoveTowards : FsmStateAction
	{
		public FsmOwnerDefault gameObject;
		public FsmGameObject targetObject;
		public FsmVector3 targetPosition;
		public FsmFloat maxSpeed;
		public FsmFloat finishDistance;

		public override void Reset()
		{
			maxSpeed = 10f;
			finishDistance = 1f;
		}

		public override void OnUpdate()
		{
			Transform self = Fsm.GetOwnerDefaultTarget(gameObject).transform;
			Vector3 goal = targetPosition.IsNone ? Vector3.zero : targetPosition.Value;
			if (targetObject.Value != null) {
				goal += targetObject.Value.transform.position;
			}
			float distance = Vector3.Distance(self.position, goal);
			self.position = Vector3.Lerp(self.position, goal, distance > 0f ? maxSpeed.Value * Time.deltaTime / distance : 1f);
			if (Vector3.Distance(self.position, goal) <= finishDistance.Value) {
				Finish();
			}
		}
	}
}
