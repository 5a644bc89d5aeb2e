/*
 * Stores in storeResult the first direct child of the target object (the FSM owner by default)
 * that is active in the hierarchy, then finishes at once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[Tooltip("Useful for ignoring inactive items")]
	[ActionCategory(ActionCategory.GameObject)]
	public class GetFirstActiveChild : FsmStateAction {
		
		[RequiredField]
		[Tooltip("The GameObject to search.")]
		public FsmOwnerDefault gameObject;
		
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[Tooltip("Store the result in a GameObject variable.")]
		public FsmGameObject storeResult;
		
		public override void Reset()
		{
			gameObject = null;
			storeResult = null;
		}
		
		public override void OnEnter ()
		{
			Transform self = Fsm.GetOwnerDefaultTarget(gameObject).transform;

			// Enumerating a Transform visits only direct children, in sibling order. With no
			// active child, storeResult keeps its previous value.
			foreach (Transform child in self)
			{
				
				if (child.gameObject.activeInHierarchy)
				{
					storeResult.Value = child.gameObject;
					break;
				}
			}



			Finish();
		}
		
	}
}
