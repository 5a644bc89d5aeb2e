/*
 * Applies one of four operations to two shared Vector3 values and writes the result to a shared
 * variable, always returning Success.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
namespace BehaviorDesigner.Runtime.Tasks.Basic.Math
{
    [TaskCategory("Basic/Math")]
    [TaskDescription("Performs a math operation on two Vector3s: Add, Subtract, Multiply, Divide, Min, or Max.")]
    public class Vector3Operator : Action
    {
        public enum Operation { Add, Subtract, Min, Max }
        [Tooltip("The operation to perform")]
        public Operation operation;
        [Tooltip("The first integer")]
        public SharedVector3 vector1;
        [Tooltip("The second integer")]
        public SharedVector3 vector2;
        [Tooltip("The variable to store the result")]
        public SharedVector3 storeResult;

        override public TaskStatus OnUpdate()
        {
            switch (operation)
            {
                case Operation.Add:
                    // Add and Subtract work per component: (1,2,3) minus (0,5,1) gives (1,-3,2).
                    storeResult.Value = vector1.Value + vector2.Value;
                    break;
                case Operation.Subtract:
                    storeResult.Value = vector1.Value - vector2.Value;
                    break;
                case Operation.Min:
                    // Min and Max also work per component, so the result can mix both inputs: Min
                    // of (1,5,0) and (3,2,0) is (1,2,0).
                    storeResult.Value = Vector3.Min(vector1.Value, vector2.Value);
                    break;
                case Operation.Max:
                    storeResult.Value = Vector3.Max(vector1.Value, vector2.Value);
                    break;
            }
            // An operation value outside the four cases leaves storeResult unchanged but still
            // reports Success.
            return TaskStatus.Success;
        }

        override public void OnReset()
        {
            // OnReset returns the task to Add and clears all shared fields.
            operation = Operation.Add;
            vector1 = null;
            vector2 = null;
            storeResult = null;
        }
    }
}
