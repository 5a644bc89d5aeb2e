/*
 * Each tick, combines two shared floats into a shared Vector2 and always succeeds; x 2 and y -1
 * give (2, -1).
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.UnityVector2
{
	[TaskCategory("Advanced/Vector2"), TaskDescription("Convert float values into a Vector2 object")]
	public class FloatToVector2 : Action
	{
		[SerializeField, Tooltip("X axis value")]
		private SharedFloat x;

		[Tooltip("Y axis value"), SerializeField]
		private SharedFloat y;

		[SerializeField, Tooltip("Store Vector2 result")]
		private SharedVector2 storeVector2;

		public override TaskStatus OnUpdate()
		{
			storeVector2.Value = new Vector2(x.Value, y.Value);
			return TaskStatus.Success;
		}
	}
}
