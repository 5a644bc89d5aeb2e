/*
 * Moves the object to a stair destination over several frames through MoveController, running only
 * one transition at a time. SetSteps starts the coroutine and returns false while one is running.
 * Stop cancels the transition and clears the busy flag. The callback runs only when a transition
 * finishes on its own.
 */
using UnityEngine;
using System.Collections;

namespace Companion {
	[RequireComponent (typeof(MoveController))]
	public class StairController : MonoBehaviour {

		private MoveController move;
		private Animator anim;
		[Tooltip("Includes stairs plus regular ground")] [SerializeField] private LayerMask whatIsGround;
		private bool moveTransition = false;

		void Awake() {
			move = GetComponent<MoveController>();
			anim = move.anim;
		}

		public void Stop() {
			// StopAllCoroutines alone would leave moveTransition true and block every later
			// SetSteps, so the flag is cleared here as well.
			StopAllCoroutines();
			moveTransition = false;
		}

		public bool SetSteps(Vector3 dest, StairCallback callback) {
			if (moveTransition) { return false; }
			StartCoroutine(StepTransition(dest, callback));
			return true;
		}

		IEnumerator StepTransition(Vector3 dest, StairCallback callback) {
			moveTransition = true;
			Vector3 origin = transform.position;
			// The loop steps once per frame for as long as IsPassed(origin, dest) returns true.
			while (move.IsPassed(origin, dest)) {
				move.SmoothMoveStairs(dest);
				yield return null;
			}
			// One more step runs on the frame the loop ends.
			move.SmoothMoveStairs(dest);
			moveTransition = false;
			if (callback != null) { callback(); }
		}
	}
}
