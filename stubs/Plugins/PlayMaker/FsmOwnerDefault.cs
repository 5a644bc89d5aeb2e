// Stand-in for PlayMaker's FsmOwnerDefault: an action's target object, the FSM's owner or one
// the layout names (Fsm.GetOwnerDefaultTarget resolves it).
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public enum OwnerDefaultOption
	{
		UseOwner,
		SpecifyGameObject
	}

	[Serializable]
	public class FsmOwnerDefault
	{
		[SerializeField] OwnerDefaultOption ownerOption;
		[SerializeField] FsmGameObject gameObject = new FsmGameObject();

		public OwnerDefaultOption OwnerOption {
			get { return ownerOption; }
			set { ownerOption = value; }
		}

		public FsmGameObject GameObject {
			get { return gameObject; }
			set { gameObject = value; }
		}
	}
}
