/*
 * Each tick, reads the horizontal or vertical axis of the first Rewired player into a shared
 * float, optionally made non-negative, and always succeeds.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.PlayerInput
{
	[TaskCategory("Advanced/Player Input"), TaskDescription("Get the specified axis value and store it")]
	public class GetAxis : Action
	{
		[SerializeField, Tooltip("Get the x or y axis value")]
		private InputAxis axis;

		[SerializeField, Tooltip("Change the detected input value to a positive number")]
		private SharedBool forceAbsolute;

		[Tooltip("Store axis result"), SerializeField]
		private SharedFloat storeFloat;

		Rewired.Player p;

		public override void OnAwake()
		{
			// Player index 0 is fixed; the player is fetched once and reused on every update.
			p = Rewired.ReInput.players.GetPlayer(0);
		}

		public override TaskStatus OnUpdate()
		{
			float value;
			// Any axis other than Horizontal falls through to the vertical axis.
			if (axis == InputAxis.Horizontal)
				value = p.GetAxis("Horizontal");
			else
				value = p.GetAxis("Vertical");

			// With forceAbsolute set, -0.7 is stored as 0.7, so the sign that gives direction is
			// dropped.
			if (forceAbsolute.Value)
				value = Mathf.Abs(value);

			storeFloat.Value = value;
			return TaskStatus.Success;
		}
	}
}
