/*
 * Copies whether a named Rewired button is held into a bool variable. It reads once on entry or,
 * with everyFrame, on every update through the player cached in OnEnter.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Rewired")]
	[Tooltip("Gets the pressed state of the specified Button and stores it in a Bool Variable.")]
	public class RewiredGetButton : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Player ID we're getting the input from")]
		public FsmInt playerId;
		
		[RequiredField]
		[Tooltip("The name of the button.")]
		public FsmString buttonName;

		[UIHint(UIHint.Variable)]
		[RequiredField]
		[Tooltip("Store the result in a bool variable.")]
		public FsmBool storeResult;

		[Tooltip("Repeat every frame.")]
		public bool everyFrame;

		/// <summary>
		/// Player looked up once per state entry, so a change to playerId takes effect only on the
		/// next entry.
		/// </summary>
		private Rewired.Player p;
		
		public override void Reset()
		{
			playerId = 0;
			buttonName = "Interact";
			storeResult = null;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			p = Rewired.ReInput.players.GetPlayer(playerId.Value);
			DoGetButton();
			
			// With everyFrame off, the single read in OnEnter is the only one.
			if (!everyFrame)
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			DoGetButton();
		}

		void DoGetButton()
		{
			storeResult.Value = p.GetButton(buttonName.Value);
		}
	}
}
