/*
 * Action that stores the transform of a GameObject found by tag. It fails with a warning when none
 * is found.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityTransform
{
	[TaskCategory("Basic/Transform")]
	[TaskDescription("Finds a transform by the first returned tag item")]
	public class FindByTag : Action
	{
		[Tooltip("The transform tag name")]
		[RequiredField]
		public SharedString tagName;

		[RequiredField]
		public SharedTransform storeValue;

		public override TaskStatus OnUpdate()
		{
			// Unity returns a single active GameObject with this tag, or null when none has it.
			GameObject obj = GameObject.FindGameObjectWithTag(tagName.Value);

			// On failure storeValue keeps whatever it held before.
			if(obj == null) {
				Debug.LogWarning("Tag returned empty");
				return TaskStatus.Failure;
			}

			storeValue.Value = obj.transform;
			return TaskStatus.Success;
		}

		public override void OnReset()
		{
			tagName = null;
			storeValue = null;
		}
	}
}
