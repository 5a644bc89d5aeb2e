/*
 * Turns the player's input receivers on or off through PlayerInputController.current according to
 * active, then finishes.
 */
using HutongGames.PlayMaker;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Player")]
	[Tooltip("Toggle the player's input receivers")]
	public class ToggleInput : FsmStateAction
	{
		public FsmBool active;

		public override void Reset()
		{
			active = null;
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			PlayerInputController.current.Toggle(active.Value);
			
			Finish();
		}
	}
}
