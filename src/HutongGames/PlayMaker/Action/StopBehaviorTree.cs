/*
 * A PlayMaker action that disables one behavior tree component, found on the given GameObject or,
 * if none is set, on the FSM's owner. The pause flag is passed to DisableBehavior, and the action
 * finishes on entry.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Action
{
	/// <summary>
	/// Action for calling Stop Behavior Tree
	/// </summary>
	[ActionCategory("Behavior Designer")]
	[Tooltip("Stops the specified behavior tree.")]
	public class StopBehaviorTree : FsmStateAction
	{
		[Tooltip("The GameObject that contains the behavior tree component")]
		public GameObject behaviorTreeGameObject;
		[Tooltip("The group of the behavior tree")]
		public int behaviorTreeGroup;
		[Tooltip("Should the behavior tree be paused?")]
		public bool pauseBehaviorTree;

        private BehaviorDesigner.Runtime.BehaviorTree behaviorTree;

		public override void Reset()
		{
            behaviorTreeGameObject = null;
            behaviorTreeGroup = 0;
		}

        public override void OnEnter()
        {
            var behaviorTreeComponents = (behaviorTreeGameObject != null) ? behaviorTreeGameObject.GetComponents<BehaviorDesigner.Runtime.BehaviorTree>() : Owner.GetComponents<BehaviorDesigner.Runtime.BehaviorTree>();
            if (behaviorTreeComponents != null && behaviorTreeComponents.Length > 0) {
                behaviorTree = behaviorTreeComponents[0];
                // With several components, the first whose Group equals behaviorTreeGroup wins,
                // and if none match the first component is kept. For example, groups 0, 2, 2 with
                // a target of 2 pick the second component, while a target of 5 keeps the first.
                if (behaviorTreeComponents.Length > 1) {
                    for (int i = 0; i < behaviorTreeComponents.Length; ++i) {
                        if (behaviorTreeComponents[i].Group == behaviorTreeGroup) {
                            behaviorTree = behaviorTreeComponents[i];
                            break;
                        }
                    }
                }
                behaviorTree.DisableBehavior(pauseBehaviorTree);
            }
            Finish();
        }
    }
}
