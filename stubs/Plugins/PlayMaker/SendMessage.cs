// Stand-in for PlayMaker's stock action Send Message: as its state is entered, it sends a message
// to its object (the owner or one the layout names), with the game object parameter when one is
// set, not requiring a receiver.
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class SendMessage : FsmStateAction
	{
		public FsmOwnerDefault gameObject;
		public FsmString functionName;
		public FsmGameObject parameter;

		public override void OnEnter()
		{
			Fsm.GetOwnerDefaultTarget(gameObject).SendMessage(functionName.Value, parameter.Value, SendMessageOptions.DontRequireReceiver);
			Finish();
		}
	}
}
