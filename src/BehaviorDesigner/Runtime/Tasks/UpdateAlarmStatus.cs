/*
 * Sets the shared flag to true whenever the static EncounterContainer.activeUnits list has any
 * entry, otherwise false, and always succeeds.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskDescription("Update the alarm status"), TaskCategory("Advanced/Enemy")]
	public class UpdateAlarmStatus : Action
	{
		[SerializeField]
		private SharedBool alarmStatus;

		public override TaskStatus OnUpdate()
		{
			alarmStatus.Value = EncounterContainer.activeUnits.Count > 0;

			return TaskStatus.Success;
		}
	}
}
