/*
 * Shows or hides the player HUD through Menu.HudController.current according to active, then
 * finishes.
 */
using HutongGames.PlayMaker;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Player")]
	[Tooltip("Toggle the player's HUD")]
	public class ToggleHud : FsmStateAction
	{
		public FsmBool active;

		public override void Reset()
		{
			active = null;
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			Menu.HudController.current.Toggle(active.Value);
			
			Finish();
		}
	}
}
