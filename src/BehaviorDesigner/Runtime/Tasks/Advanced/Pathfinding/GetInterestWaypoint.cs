/*
 * Searches every object tagged InterestWaypoint for the nearest one that accepts this object's
 * name as owner and lies within that waypoint's own distance limit. The winner's transform goes
 * into the shared variable. Success means at least one waypoint qualified.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Pathfinding
{
    [TaskCategory("Advanced/Pathfinding")]
    [TaskDescription("Gets the nearest interest waypoint within distance. Returns failure if no points available")]
    public class GetInterestWaypoint : Action
    {
        [SerializeField]
        [RequiredField]
        private SharedTransform storeTransform;

        override public TaskStatus OnUpdate()
        {

            GameObject[] foundWaypoints = GameObject.FindGameObjectsWithTag("InterestWaypoint");
            int count = foundWaypoints.Length;
            // Infinity also acts as the found flag: it drops only once a waypoint qualifies.
            float nearest = Mathf.Infinity;

            for (int i = 0; i < count; i++)
            {
                InterestWaypoint waypoint = foundWaypoints[i].GetComponent<InterestWaypoint>();

                if (!waypoint.IsOwnerName(transform.name))
                {
                    continue;
                }


                float distance = Vector3.Distance(waypoint.transform.position, transform.position);

                // Example: a waypoint 4 units away with distance 5 is taken unless one nearer than
                // 4 was already stored, while a limit of 3 skips it. storeTransform is left
                // untouched when nothing qualifies.
                if (distance > waypoint.distance || distance >= nearest)
                {
                    continue;
                }


                nearest = distance;
                storeTransform.Value = waypoint.transform;

            }

            return nearest < Mathf.Infinity ? TaskStatus.Success : TaskStatus.Failure;


        }

        override public void OnReset()
        {
            storeTransform = null;
        }
    }
}
