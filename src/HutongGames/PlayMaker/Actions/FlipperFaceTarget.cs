/*
 * Turns the Flipper on the owner GameObject toward the target's world position and can store the
 * resulting heading in a float variable. Finishes in the same frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Flipper")]
	[Tooltip("Flips a set of graphics in 2D to face the correct target")]
	public class FlipperFaceTarget : FsmStateAction {
		[Tooltip("GameObject with a flipper component")]
		[RequiredField]
		[CheckForComponent(typeof(Flipper))]
		public FsmOwnerDefault gameObject;

		[Tooltip("The target you want the flipper to look at")]
		[RequiredField]
		public FsmGameObject target;

		[Tooltip("Stores the facing direction of the flipper after updating")]
		public FsmFloat storeHeading;

		public override void Reset() {
			gameObject = null;
			target = null;
			storeHeading = null;
		}

		public override void OnEnter() {
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			Flipper flipper = go.GetComponent<Flipper>();
			flipper.FaceTarget(target.Value.transform.position);

			// The heading is read after FaceTarget, so it reflects the new facing. It is only
			// written when storeHeading is not null.
			if (storeHeading != null) {
				storeHeading.Value = flipper.GetHeading();
			}

			Finish();
		}
	}
}
