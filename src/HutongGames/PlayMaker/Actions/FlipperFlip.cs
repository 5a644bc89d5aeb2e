/*
 * Sets the Flipper component on the owner GameObject to face right or left from the facingRight
 * value, then finishes in the same frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Flipper")]
	[Tooltip("Flips a set of graphics to a specific direction")]
	public class FlipperFlip : FsmStateAction {
		[RequiredField]
		[CheckForComponent(typeof(Flipper))]
		[Tooltip("GameObject with a flipper component")]
		public FsmOwnerDefault gameObject;

		[RequiredField]
		[Tooltip("Update the flipper facing direction")]
		public FsmBool facingRight;

		public override void Reset() {
			gameObject = null;
			facingRight = true;
		}

		public override void OnEnter() {
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			Flipper flipper = go.GetComponent<Flipper>();

			// True faces right and false faces left. Reset defaults to true.
			flipper.Flip(facingRight.Value);

			Finish();
		}
	}
}
