// Stand-in for PlayMaker's stock action Activate Game Object: turns its object (the owner or one
// the layout names) on or off as its state is entered.
namespace HutongGames.PlayMaker.Actions
{
	public class ActivateGameObject : FsmStateAction
	{
		public FsmOwnerDefault gameObject;
		public FsmBool activate;

		public override void Reset()
		{
			activate = true;
		}

		public override void OnEnter()
		{
			Fsm.GetOwnerDefaultTarget(gameObject).SetActive(activate.Value);
			Finish();
		}
	}
}
