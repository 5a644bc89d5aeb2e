/*
 * Calls Reset on the PlayMakerFSM component found on the target GameObject, then finishes its own
 * state.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory (ActionCategory.StateMachine)]
	[Tooltip("Reset an FSM on a GameObject")]
	// ReSharper disable once CheckNamespace
	public class ResetFsm : FsmStateAction
	{
		[RequiredField]
		public FsmGameObject target;
		
		public override void Reset()
		{
			target = null;
		}

		public override void OnEnter()
		{
			var fsm = target.Value.GetComponent<PlayMakerFSM>();
			fsm.Reset();
			Finish();
		}
	}
}
