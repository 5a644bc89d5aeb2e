/*
 * Writes the absolute value of one shared float into another in a single tick and always succeeds;
 * for example -3.5 is stored as 3.5.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Math
{
	/// <summary>
	/// Makes a float value absolute (stored as non-negative)
	/// </summary>
	[TaskCategory("Advanced/Math"), TaskDescription("Convert a number to an absolute")]
	public class FloatAbsolute : Action
	{
		[Tooltip("Value to convert"), SerializeField]
		private SharedFloat floatTarget;

		[SerializeField, Tooltip("Store absolute result")]
		private SharedFloat storeFloat;

		public override TaskStatus OnUpdate()
		{
			// Source and destination may be the same shared variable, because the read finishes
			// before the write.
			storeFloat.Value = Mathf.Abs(floatTarget.Value);
			return TaskStatus.Success;
		}
	}
}
