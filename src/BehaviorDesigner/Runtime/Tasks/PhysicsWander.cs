/*
 * Wanders the unit around the position it held when the task started, using PhysicsMoveController,
 * and keeps running indefinitely; only a missing controller makes it succeed.
 */
using UnityEngine;
using Enemy;

namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskDescription("Physics based wandering, does not require a pathfinder"), TaskCategory("Advanced/Pathfinding")]
	public class PhysicsWander : Action
	{
		private PhysicsMoveController mover;
		private Vector3 origin;

		[SerializeField, Tooltip("How fast should this unit move")]
		private SharedFloat speed = 5;

		[SerializeField, Tooltip("How far to move before turning around and going the other way")]
		private SharedFloat maxDistance = 5;

		public override void OnAwake()
		{
			mover = GetComponent<PhysicsMoveController>();
			if (mover == null)
				Debug.LogError("Enemy.PhysicsMoveController component missing from entity");
		}

		public override void OnStart()
		{
			// The origin is captured on every start, so restarting the task centres the wander on
			// the current position.
			origin = transform.position;
		}

		public override TaskStatus OnUpdate()
		{
			if (mover == null)
				return TaskStatus.Success;
			
			mover.Wander(origin, speed.Value, maxDistance.Value);
				
			// It never succeeds by itself, so a parent task must end it.
			return TaskStatus.Running;
		}
	}
}
