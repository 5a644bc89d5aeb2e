/*
 * Hands a destination to an Ai.AiMovePlatform and succeeds at once without waiting for arrival. A
 * non-null target transform takes priority over targetVector.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// Move towards a target destination with the AiMovePlatform component
	/// </summary>
	[TaskDescription("Sets the destination on a platform pathfinding component"), TaskCategory("Advanced/Pathfinding")]
	public class SetDestination : Action
	{
		private Ai.AiMovePlatform mover;
		[SerializeField, Tooltip("Target destination")]
		private SharedTransform target;
		[SerializeField, Tooltip("Use a Vector3 instead to target the destination")]
		private SharedVector3 targetVector;

		public override void OnAwake()
		{
			mover = GetComponent<Ai.AiMovePlatform>();
			if (mover == null)
				Debug.LogError("Ai.AiMovePlatform component missing from entity");
		}

		public override TaskStatus OnUpdate()
		{
			if (mover != null)
			{
				// targetVector is used only when no transform is assigned.
				Vector3 dest = targetVector.Value;
				if (target.Value != null)
					dest = target.Value.transform.position;

				mover.SetDestination(dest);
			}
			// It succeeds even when the component is missing, so the tree continues without any
			// movement.
			return TaskStatus.Success;
		}
	}
}
