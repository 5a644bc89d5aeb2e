/*
 * Action that pushes a behavior tree transform into a PlayMaker FSM's GameObject variable. OnAwake
 * finds the PlayMakerFSM components on the configured GameObject, or on its own GameObject when
 * none is set, and caches one FSM. It uses the first FSM, or the one whose name matches when there
 * are several. OnUpdate fails without a cached FSM. Otherwise it writes the GameObject owning
 * syncTransform into the named FSM variable.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using HutongGames.PlayMaker;

namespace BehaviorDesigner.Runtime.Tasks.PlayMaker
{
    [TaskCategory("PlayMaker")]
    [TaskDescription("Sync an FSM transform to a PlayMaker object as a GameObject")]
    [TaskIcon("PlayMakerIcon.png")]
    public class SyncTransform : Action
    {
		[Tooltip("The name of the FSM component. This allows you to have multiple FSM components on a single GameObject")]
		[SerializeField]
		private SharedString FsmName = "FSM";
		[Tooltip("The GameObject that the PlayMaker FSM component is attached to")]
		[SerializeField]
		private SharedGameObject playMakerGameObject;
		[Tooltip("FSM variable to sync with")]
		[SerializeField] private SharedString fsmVariableName;
		[Tooltip("Behavior Tree variable to sync with the FSM")]
		[SerializeField] private SharedTransform syncTransform;

		/// <summary>
		/// Set only in OnAwake and read by OnUpdate; null means no FSM was found.
		/// </summary>
		private HutongGames.PlayMaker.Fsm playMakerFSM;

		// get the fsm component.
		public override void OnAwake()
        {
			// try to fetch the PlayMaker FSM component from the desired game object
			var fsm = playMakerGameObject.Value != null ? playMakerGameObject.Value.GetComponents<PlayMakerFSM>() : gameObject.GetComponents<PlayMakerFSM>();
			if (fsm != null && fsm.Length > 0) {
				playMakerFSM = fsm[0].Fsm;
				// When several FSMs exist and none matches the name, the first one found earlier
				// stays selected.
				if (fsm.Length > 1) {
					for (int i = 0; i < fsm.Length; ++i) {
						if (fsm[i].FsmName.Equals(FsmName.Value)) {
							playMakerFSM = fsm[i].Fsm;
							break;
						}
					}
				}
			}
			// Only logged here; OnUpdate then fails.
			if (playMakerFSM == null) {
				Debug.LogError(string.Format("Unable to find PlayMaker FSM {0}{1}", FsmName, playMakerGameObject.Value != null ? string.Format(" attached to {0}", playMakerGameObject.Value.name) : string.Empty));
			}
		}

		public override TaskStatus OnUpdate()
        {
			if (playMakerFSM == null)
				return TaskStatus.Failure;

			FsmGameObject fsmGameObject = playMakerFSM.GetFsmGameObject(fsmVariableName.Value);
			// The FSM variable holds a GameObject, so the transform's owning GameObject is stored
			// rather than the transform.
			fsmGameObject.Value = syncTransform.Value.gameObject;

            return TaskStatus.Success;
        }

		public override void OnReset()
        {
			playMakerGameObject = null;
			FsmName = "FSM";
			// Reset restores the defaults: the name "FSM" and the variable name "target".
			fsmVariableName = "target";
			syncTransform = null;
        }
    }
}
