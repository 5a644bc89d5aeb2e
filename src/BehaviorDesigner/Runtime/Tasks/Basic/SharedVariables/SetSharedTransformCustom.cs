/*
 * Action that copies one shared transform variable into another and always succeeds. The copy is
 * taken as is, so a null source clears the destination.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Basic.SharedVariables
{
    [TaskCategory("Basic/SharedVariable")]
    [TaskDescription("Same as transform except supports null values")]
    public class SetSharedTransformCustom : Action
    {
	    [Tooltip("The value to set the SharedTransform to. If null the variable will be set to the current Transform")]
	    public SharedTransform targetValue;
	    [Tooltip("The SharedTransform to set")]
	    public SharedTransform targetVariable;

	    public override TaskStatus OnUpdate()
	    {
            // No fallback is applied here; a null targetValue is written straight through.
            targetVariable.Value = targetValue.Value;
		    return TaskStatus.Success;
	    }
	    
	    public override void OnReset()
	    {
		    // Clears both field references so the task must be configured again.
		    targetValue = null;
            targetVariable = null;
	    }
    }
}
