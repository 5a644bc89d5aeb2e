/*
 * Copies a second GameObject's world position onto the chosen object (the FSM owner by default).
 * Rotation and scale are left unchanged.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

	[ActionCategory(ActionCategory.Transform)]
	[Tooltip("Sets the Position of a Game Object with another GameObject")]
	public class SetPositionByGameobject : FsmStateAction
	{
		[RequiredField]
		[Tooltip("The GameObject to position.")]
		public FsmOwnerDefault gameObject;

		[RequiredField]
		[Tooltip("The GameObject to place the target at")]
		public FsmGameObject target;
		

		public FsmBool everyFrame;

		/// <summary>
		/// Both transforms are resolved once in OnEnter, so OnUpdate keeps following the same
		/// objects even if target is reassigned during the state.
		/// </summary>
		private Transform self;
		private Transform dest;

		public override void Reset()
		{
			gameObject = null;
			target = null;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			self = Fsm.GetOwnerDefaultTarget(gameObject).transform;
			dest = target.Value.transform;

			// With everyFrame on, the object is placed on entry and then again in each OnUpdate.
			SetPos();
			if (!everyFrame.Value)
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			if (everyFrame.Value)
			{
				SetPos();
			}
		}

		private void SetPos()
		{
			self.position = dest.position;
		}
	}

}
