// Stand-in for PlayMaker's stock action Trigger 2d Event: filters the owner's 2D triggers by kind
// and by the other object's tag, and sends an event for each that passes.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public enum Trigger2DType
	{
		OnTriggerEnter2D,
		OnTriggerStay2D,
		OnTriggerExit2D
	}
}

namespace HutongGames.PlayMaker.Actions
{
	public class Trigger2dEvent : FsmStateAction
	{
		public Trigger2DType trigger;
		public FsmString collideTag;
		public FsmEvent sendEvent;

		internal override void DoTrigger2D(Trigger2DType type, Collider2D other)
		{
			if (type == trigger && other.gameObject.tag == collideTag.Value) {
				Fsm.Event(sendEvent);
			}
		}
	}
}
