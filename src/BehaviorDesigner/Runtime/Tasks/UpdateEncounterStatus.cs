/*
 * Each tick, copies the alarm state of the EncounterContainer on the direct parent into a shared
 * bool, always succeeding.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// Requires an EncounterContainer component as a parent to read information from
	/// </summary>
	[TaskDescription("Updates the encounter status with a bool"), TaskCategory("Advanced/Enemy")]
	public class UpdateEncounterStatus : Action
	{
		[SerializeField, Tooltip("Where to store the encounter status")]
		private SharedBool status;
		
		private EncounterContainer encounter;

		public override void OnAwake()
		{
			// Only the immediate parent is searched, and only once, at awake.
			encounter = transform.parent.GetComponent<EncounterContainer>();
			
			if (encounter == null)
				Debug.LogWarning(string.Format("No EncounterContainer detected wrapping '{0}', fix this", gameObject.name));
		}

		public override TaskStatus OnUpdate()
		{
			// Without a container the shared value keeps whatever it held before rather than being
			// set to false.
			if (encounter != null)
				status.Value = encounter.IsAlarm();

			return TaskStatus.Success;
		}
	}
}
