/*
 * Stops the Ai.AiMovePlatform on this object, passing it the shared immediate flag, and succeeds
 * at once, even when the component is absent.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// Ease-of-use behavior to quickly enable/disable a pathfinding component
	/// </summary>
	[TaskDescription("Stop the pathfinder from updating"), TaskCategory("Advanced/Pathfinding")]
	public class StopPathfinder : Action
	{
		private Ai.AiMovePlatform mover;

		[SerializeField, Tooltip("Enabling forceStop will stop all movement immediately and pause the AI in mid-air")]
		private SharedBool immediate;
		
		public override void OnAwake()
		{
			// Looked up once at awake; when it is missing an error is logged, yet updates still
			// succeed.
			mover = GetComponent<Ai.AiMovePlatform>();
			if (mover == null)
				Debug.LogError("Ai.AiMovePlatform component missing from entity");
		}

		public override TaskStatus OnUpdate()
		{
			if (mover != null)
			{
				mover.Stop(immediate.Value);
			}

			return TaskStatus.Success;
		}
	}
}
