/*
 * Releases the waypoint held in a shared variable: disables its PlayMakerFSM if present, marks its
 * IdleWaypoint as unoccupied and empties the variable. It always succeeds, even when nothing was
 * held.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
namespace BehaviorDesigner.Runtime.Tasks.Advanced.Pathfinding
{
    [TaskDescription("Clears out the currently active waypoint if applicable and stops PlayMaker components currently running")]
    [TaskCategory("Advanced/Pathfinding")]
    public class ClearWaypoint : Action
    {
        [SerializeField]
        private SharedTransform waypoint;

        override public TaskStatus OnUpdate()
        {
            if (waypoint != null && waypoint.Value != null && waypoint.Value)
            {
                PlayMakerFSM playmaker = waypoint.Value.GetComponent<PlayMakerFSM>();

                if (playmaker != null)
                {
                    playmaker.enabled = false;
                }
                // Resetting occupied lets IsWaypoint's search hand this waypoint out again; the
                // call expects an IdleWaypoint on the same object.
                waypoint.Value.GetComponent<IdleWaypoint>().occupied = false;
                waypoint.Value = null;
            }

            return TaskStatus.Success;
        }
    }
}
