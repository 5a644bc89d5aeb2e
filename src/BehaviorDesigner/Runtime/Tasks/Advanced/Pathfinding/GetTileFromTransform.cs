/*
 * Deprecated pathfinding action that only logs an error when it starts. It defines no OnUpdate of
 * its own, so its status comes from the base Action. OnReset clears both shared fields.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using BehaviorDesigner.Runtime;


namespace BehaviorDesigner.Runtime.Tasks.Advanced.Pathfinding
{
    [TaskDescription("Retrieves a valid pathfinding tile from world coordinates. If no valid tile is present, returns failure.")]
    [TaskCategory("Advanced/Pathfinding")]
    public class GetTileFromTransform : Action
    {

        [Tooltip("The target transform location to retrieve a tile from")]
        [RequiredField]
        public SharedTransform target;

        [Tooltip("Returns a transform location")]
        [RequiredField]
        public SharedTransform storeValue;

    
        override public void OnStart()
        {
            // Logged on every start, so each run of the task reports again.
            Debug.LogError("Deprecated, use new pathfinding library instead");
        }



        override public void OnReset()
        {
            target = null;
            storeValue = null;
        }
    }
}
