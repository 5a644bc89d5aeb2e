/*
 * Branches a state on the damage type that the target's Stats component last recorded. It sends
 * trueEvent when that type matches the chosen DamageType and falseEvent otherwise, then finishes.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[Tooltip("Activate special logic based upon the last recieved damage")]
	[ActionCategory("Stats")]
	public class IsDamageType:FsmStateAction {

		[RequiredField, CheckForComponent(typeof(Stats)), Tooltip("GameObject with a Stats component")]
		public FsmOwnerDefault gameObject;
		public DamageType damageType;
		public FsmEvent trueEvent;
		public FsmEvent falseEvent;

		public override void Reset()
		{
			trueEvent = null;
			falseEvent = null;
		}

		public override void OnEnter()
		{
			var stat = Fsm.GetOwnerDefaultTarget(gameObject).GetComponent<Stats>();
			if (stat.prevDamageType == damageType)
			{
				// Either event may be left unset. The action then finishes in the current state
				// without a transition.
				if (trueEvent != null)
					Fsm.Event(trueEvent);
			}
			else
			{
				if (falseEvent != null)
					Fsm.Event(falseEvent);
			}

			Finish();
		}
	}
}
