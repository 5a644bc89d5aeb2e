/*
 * Turns a Rewired player's two axes into one of four direction events each frame. It sends
 * noDirection when both axes read exactly zero. OnEnter caches the player for playerId, and
 * OnUpdate reads the axes, finds the angle and picks a 90-degree sector.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Rewired")]
	[Tooltip("Sends events based on the direction of Input Axis (Left/Right/Up/Down...).")]
	public class RewiredAxisEvent : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Player ID we're getting the input from")]
		public FsmInt playerId;
		
		[Tooltip("Horizontal axis as defined in Rewired")]
		public FsmString horizontalAxis;

		[Tooltip("Vertical axis as defined in Rewired")]
		public FsmString verticalAxis;

		[Tooltip("Event to send if input is to the left.")]
		public FsmEvent leftEvent;

		[Tooltip("Event to send if input is to the right.")]
		public FsmEvent rightEvent;

		[Tooltip("Event to send if input is to the up.")]
		public FsmEvent upEvent;

		[Tooltip("Event to send if input is to the down.")]
		public FsmEvent downEvent;

		[Tooltip("Event to send if input is in any direction.")]
		public FsmEvent anyDirection;

		[Tooltip("Event to send if no axis input (centered).")]
		public FsmEvent noDirection;

		/// <summary>
		/// Rewired player cached in OnEnter and read on every update.
		/// </summary>
		private Rewired.Player p;

		
		public override void Reset()
		{
			horizontalAxis = "Horizontal";
			verticalAxis = "Vertical";
			leftEvent = null;
			rightEvent = null;
			upEvent = null;
			downEvent = null;
			anyDirection = null;
			noDirection = null;
		}

		public override void OnEnter()
		{
			p = Rewired.ReInput.players.GetPlayer(playerId.Value);
		}

		public override void OnUpdate()
		{
			// An empty axis name counts as 0, so the action can run on a single axis.
			var horizontal = horizontalAxis.Value != string.Empty ? p.GetAxis(horizontalAxis.Value) : 0;
			var vertical = verticalAxis.Value != string.Empty ? p.GetAxis(verticalAxis.Value) : 0;
			var magnitude = horizontal * horizontal + vertical * vertical;

			// The squared length is compared to exactly zero. Any small nonzero dead-zone output
			// counts as a direction.
			if (magnitude.Equals(0f)) {
				if (noDirection != null)
					Fsm.Event(noDirection);
				return;
			}

			// Adding 45 degrees centres each sector on an axis. Right (1,0) gives 45, up gives
			// 135, left gives 225, and down gives -45, which becomes 315.
			var angle = Mathf.Atan2(vertical, horizontal) * Mathf.Rad2Deg + 45f;
			if (angle < 0) angle += 360f;

			// Integer division of [0,360) by 90 gives 0 for right, 1 for up, 2 for left and 3 for
			// down.
			var direction = (int)(angle / 90);
			// anyDirection is sent only when the matching direction's event is unset, not in
			// addition to it.
			if (direction == 0 && rightEvent != null)
				Fsm.Event(rightEvent);
			else if (direction == 1 && upEvent != null)
				Fsm.Event(upEvent);
			else if (direction == 2 && leftEvent != null)
				Fsm.Event(leftEvent);
			else if (direction == 3 && downEvent != null)
				Fsm.Event(downEvent);
			else if (anyDirection != null)
				Fsm.Event(anyDirection);
		}
	}
}
