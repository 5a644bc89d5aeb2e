/*
 * Reads the timePassed value from the shared TimeTracker object into a float variable and finishes
 * in the same frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory(ActionCategory.Time)]
	[Tooltip("Gets the time in relation to the game")]

	public class GetGameTime : FsmStateAction {
		[RequiredField]
		public FsmFloat storeTime;

		public override void Reset() {
			storeTime = null;
		}

		public override void OnEnter() {
			// The tracker is looked up by its "_Shared/TimeTracker" path on every entry rather
			// than cached.
			TimeTracker tracker = GameObjectExt.FindClone("_Shared/TimeTracker").GetComponent<TimeTracker>();

			storeTime.Value = tracker.timePassed;

			Finish();
		}
	}
}
