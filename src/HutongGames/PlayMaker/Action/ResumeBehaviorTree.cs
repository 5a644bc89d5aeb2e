/*
 * A PlayMaker action that reports this FSM's outcome to the PlayMaker bridge of the global
 * behavior manager, then finishes on entry.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Action
{
	/// <summary>
	/// Action for calling Resume Behavior Tree
	/// </summary>
	[ActionCategory("Behavior Designer")]
	[Tooltip("Resumes an already executing behavior tree.")]
	public class ResumeBehaviorTree : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Was the FSM a success?")]
		public FsmBool success;

		public override void Reset()
		{
            success = false;
        }

        public override void OnEnter()
        {
            // True maps to TaskStatus.Success and false to Failure. Because Reset sets the flag to
            // false, an unset flag reports Failure.
            BehaviorDesigner.Runtime.BehaviorManager_PlayMaker.PlayMakerFinished(BehaviorDesigner.Runtime.BehaviorManager.instance, Fsm,
                success.Value ? BehaviorDesigner.Runtime.Tasks.TaskStatus.Success : BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure);
            Finish();
        }
    }
}
