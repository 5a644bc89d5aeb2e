/*
 * Succeeds while the AiMovePlatform on this object has its stop flag cleared, and fails while the
 * flag is set. The mover is cached at awake, and an error is logged if it is missing.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Ai;
namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Is the pathfinder not stopped")]
    [TaskCategory("Advanced/Pathfinding")]
    public class IsPathfinderReady : Conditional
    {
        private AiMovePlatform mover;

        override public void OnAwake()
        {
            mover = GetComponent<AiMovePlatform>();
            if(mover == null)
            {
                Debug.LogError("Ai.AiMovePlatform component missing from entity");
            }
        }

        override public TaskStatus OnUpdate()
        {

            if (!mover.stop)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }

    }
}
