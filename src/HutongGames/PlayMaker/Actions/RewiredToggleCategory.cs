/*
 * Enables or disables the Rewired controller maps with the given name for one player, in a single
 * step when the state is entered.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Rewired")]
	[Tooltip("Toggle a specific layout on or off")]
	public class RewiredToggleCategory : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Player ID we're getting the input controls from")]
		public FsmInt playerId;
		
		[RequiredField]
		[Tooltip("The name of the layout")]
		public FsmString layoutName;

		[RequiredField]
		[Tooltip("Turn the layout on or off")]
		public FsmBool layoutEnabled;
		
		public override void Reset()
		{
			playerId = 0;
			layoutName = "Default";
			layoutEnabled = false;
		}

		public override void OnEnter()
		{
			var p = Rewired.ReInput.players.GetPlayer(playerId.Value);
			// The layout name is passed as the map category to SetMapsEnabled, so it switches
			// every map of that category on all of the player's controllers.
			p.controllers.maps.SetMapsEnabled(layoutEnabled.Value, layoutName.Value);
		}
	}
}
