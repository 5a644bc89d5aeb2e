/*
 * Reads a boolean decision by ID from DecisionApi.current, optionally stores it, and fires
 * trueEvent or falseEvent to match, then finishes in the same frame.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Decision")]
	[Tooltip("Get a decision bool and store it")]
	public class GetDecision : FsmStateAction {
		[Tooltip("Get a decision by ID")]
		[RequiredField]
		public FsmString decisionId;

		[Tooltip("Store the decision as a bool")]
		public FsmBool storeBool;

		[Tooltip("Event fired in-case of true")]
		public FsmEvent trueEvent;
		[Tooltip("Event fired in-case of false")]
		public FsmEvent falseEvent;

		public override void Reset() {
			decisionId = null;
			storeBool = null;
		}

		public override void OnEnter() {
			bool decision = DecisionApi.current.GetDecision(decisionId.Value);

			// The decision is only written when storeBool is not null.
			if (storeBool != null) {
				storeBool.Value = decision;
			}

			// Each branch fires only when its own event is assigned. A decision whose event is
			// unset just finishes without a transition.
			if (!decision && falseEvent != null) {
				Fsm.Event(falseEvent);
			}
			else if (decision && trueEvent != null) {
				Fsm.Event(trueEvent);
			}

			Finish();
		}
	}
}
