/*
 * Stores the transform of the first target listed by the EncounterContainer on the direct parent.
 * It still succeeds, leaving the shared value unchanged, when there is no container or no target.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// Requires an EncounterContainer component as a parent to function
	/// </summary>
	[TaskDescription("Retrieves a target from the encounter system"), TaskCategory("Advanced/Enemy")]
	public class GetEncounterTarget : Action
	{
		[Tooltip("Where to store the target reference")]
		[SerializeField]
		private SharedTransform target;

		private EncounterContainer encounter;

		public override void OnAwake()
		{
			// The object needs a parent, and only that immediate parent is searched, not higher
			// ancestors.
			encounter = transform.parent.GetComponent<EncounterContainer>();

			if (encounter == null)
				Debug.LogWarning(string.Format("No EncounterContainer detected wrapping '{0}', fix this", gameObject.name));
		}

		public override TaskStatus OnUpdate()
		{
			if(encounter != null && encounter.targets.Count > 0)
			{
				target.Value = encounter.targets[0].transform;
			}

			return TaskStatus.Success;
		}
	}
}
