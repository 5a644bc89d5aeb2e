/*
 * Reads StatsPlayer health from a shared game object or transform into a shared float, either raw
 * or as a fraction of the health held in currentStats.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Player
{
	[TaskCategory("Advanced/Player"), TaskDescription("Gets the player's health")]
	public class GetPlayerHealth : Action
	{
		[SerializeField]
		private SharedGameObject go;
		[SerializeField]
		private SharedTransform trans;

		[SerializeField, Tooltip("Returns health formatted as a percent of 0.0 to 1.0")]
		private bool getPercent;

		[SerializeField]
		private SharedFloat storeResult;

		public override TaskStatus OnUpdate()
		{
			StatsPlayer stats = null;
			if (go.Value != null)
				stats = go.Value.GetComponent<StatsPlayer>();

			// When both sources are set, the transform's component wins because it is looked up
			// second.
			if (trans.Value != null)
				stats = trans.Value.GetComponent<StatsPlayer>();

			if (stats == null)
				return TaskStatus.Failure;


			// The casts make the division fractional, so 30 of 120 gives 0.25.
			if (getPercent)
				storeResult.Value = (float)stats.health / (float)stats.currentStats.health;
			else
				storeResult.Value = stats.health;

			return TaskStatus.Success;
		}
	}
}
