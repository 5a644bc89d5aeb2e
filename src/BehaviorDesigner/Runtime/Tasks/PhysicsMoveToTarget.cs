/*
 * Moves the unit toward a shared target's position through PhysicsMoveController and keeps running
 * until the controller reports arrival within stopDistance.
 */
using UnityEngine;
using Enemy;

namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskDescription("Physics based wandering, does not require a pathfinder"), TaskCategory("Advanced/Pathfinding")]
	public class PhysicsMoveToTarget : Action
	{
		private PhysicsMoveController mover;

		[SerializeField, Tooltip("Target point as a transform")]
		private SharedTransform target;

		[SerializeField, Tooltip("How fast should this unit move")]
		private SharedFloat speed = 5;

		[SerializeField, Tooltip("How far to move before turning around and going the other way")]
		private SharedFloat stopDistance = 5;

		public override void OnAwake()
		{
			mover = GetComponent<PhysicsMoveController>();
			if (mover == null)
				Debug.LogError("Enemy.PhysicsMoveController component missing from entity");
		}

		public override TaskStatus OnUpdate()
		{
			// Without a controller the task succeeds at once, so the tree is not held here.
			if (mover == null)
				return TaskStatus.Success;
			
			// The target's position is read on every tick, so a moving target is followed.
			if (mover.MoveToPoint(target.Value.transform.position, speed.Value, stopDistance.Value))
				return TaskStatus.Success;
				
			return TaskStatus.Running;
		}
	}
}
