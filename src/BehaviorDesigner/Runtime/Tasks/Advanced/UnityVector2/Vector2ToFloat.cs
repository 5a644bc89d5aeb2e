/*
 * Splits a shared Vector2 into its x and y components, writing each one only to an output variable
 * that exists, and always succeeds.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.UnityVector2
{
	[TaskCategory("Advanced/Vector2"), TaskDescription("Convert Vector 2 to a float value")]
	public class Vector2ToFloat : Action
	{
		[Tooltip("Vector 2 to pull value from"), SerializeField]
		private SharedVector2 targetVector2;

		[Tooltip("Store x float value"), SerializeField]
		private SharedFloat storeFloatX;
		[SerializeField, Tooltip("Store y float value")]
		private SharedFloat storeFloatY;

		public override TaskStatus OnUpdate()
		{
			// Checking the shared variable reference lets either output be left unassigned.
			if (storeFloatX != null)
				storeFloatX.Value = targetVector2.Value.x;

			if (storeFloatY != null)
				storeFloatY.Value = targetVector2.Value.y;
			
			return TaskStatus.Success;
		}
	}
}
