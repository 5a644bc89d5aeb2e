// Stand-in for PlayMaker's stock action Trigger 2d Event: filters the owner's 2D triggers by kind
// and by the other object's tag (any tag when none is set), stores the other object and sends an
// event for each that passes.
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
		public FsmGameObject storeCollider;

		internal override void DoTrigger2D(Trigger2DType type, Collider2D other)
		{
			if (type == trigger && (collideTag.Value == "" || other.gameObject.tag == collideTag.Value)) {
				storeCollider.Value = other.gameObject;
				Fsm.Event(sendEvent);
			}
		}
	}
}
