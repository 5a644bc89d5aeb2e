/*
 * Watches a Rewired player's named button each frame. On the frame it goes down the action sends
 * sendEvent, and it writes that frame's result into storeResult.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Rewired")]
	[Tooltip("Sends an Event when a Button is pressed.")]
	public class RewiredGetButtonDown : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Player ID we're getting the input from")]
		public FsmInt playerId;
		
		[RequiredField]
		[Tooltip("The name of the button. Set in the Unity Input Manager.")]
		public FsmString buttonName;

		[Tooltip("Event to send if the button is pressed.")]
		public FsmEvent sendEvent;

		[UIHint(UIHint.Variable)]
		[Tooltip("Set to True if the button is pressed.")]
		public FsmBool storeResult;

		private Rewired.Player p;

		
		public override void Reset()
		{
			playerId = 0;
			buttonName = "Interact";
			sendEvent = null;
			storeResult = null;
		}

		public override void OnEnter()
		{
			p = Rewired.ReInput.players.GetPlayer(playerId.Value);
		}

		public override void OnUpdate()
		{
			// GetButtonDown is true only on the press frame, so holding the button sends the event
			// once.
			var pressed = p.GetButtonDown(buttonName.Value);
			if (pressed)
			{
				Fsm.Event(sendEvent);
			}
			// The result is stored after the event is sent, so it reflects this frame even if a
			// transition follows.
			storeResult.Value = pressed;
		}
	}
}
