/*
 * A PlayMaker action that, on entering its state, finds a BehaviorTree on the given GameObject, or
 * on the FSM owner when that value is null. When there are several, it prefers the one whose Group
 * equals behaviorTreeGroup. It then writes the sync target's transform into that tree's
 * SharedTransform variable with the given name. It finishes at once, so the sync happens once per
 * state entry.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using BehaviorDesigner.Runtime;

namespace HutongGames.PlayMaker.Action
{
	[Tooltip ("Sync a specific Transform from a GameObject to a Behavior Designer SharedTransform")]
	[ActionCategory("Behavior Designer")]
	public class SyncTransform : FsmStateAction
	{
		[Tooltip("The GameObject that contains the behavior tree component")]
		[RequiredField()]
		public FsmGameObject behaviorTreeGameObject;
		
		[Tooltip("The group of the behavior tree")]
		[RequiredField()]
		public int behaviorTreeGroup;

		[Tooltip("Name of the specific transform to sync on the Behavior Tree")]
		[RequiredField()]
		public string behaviorTreeVariable;

		[Tooltip("Local variable to sync. Leave blank for self")]
		public FsmOwnerDefault syncTarget;

		/// <summary>
		/// Set again on each OnEnter from the component lookup.
		/// </summary>
		private BehaviorTree behaviorTree;

		public override void Reset()
		{
			behaviorTreeGameObject = null;
			behaviorTreeGroup = 0;
			behaviorTreeVariable = null;
			syncTarget = null;
		}

		public override void OnEnter()
		{
			BehaviorTree[] behaviorTreeComponents = (behaviorTreeGameObject.Value != null) ? behaviorTreeGameObject.Value.GetComponents<BehaviorTree>() : Owner.GetComponents<BehaviorTree>();
			if (behaviorTreeComponents != null && behaviorTreeComponents.Length > 0) {
				// Set the behaviorTreeComponent variable to the first behavior tree in case there is no group match.
				behaviorTree = behaviorTreeComponents[0];
				// With one component the loop is skipped. Otherwise the first tree with a matching
				// Group wins: groups 0,2,2 with behaviorTreeGroup 2 select index 1, and with no
				// match index 0 is kept.
				if (behaviorTreeComponents.Length > 1) {
					for (int i = 0; i < behaviorTreeComponents.Length; ++i) {
						if (behaviorTreeComponents[i].Group == behaviorTreeGroup) {
							behaviorTree = behaviorTreeComponents[i];
							break;
						}
					}
				}
			}

			// Grab transform out of BehaviorTree
			SharedTransform sharedTransform = behaviorTree.GetVariable(behaviorTreeVariable) as SharedTransform;

			// Store local transform
			GameObject local = Fsm.GetOwnerDefaultTarget(syncTarget);

			// Sync
			sharedTransform.Value = local.transform;

			Finish();

		}

	}
}
