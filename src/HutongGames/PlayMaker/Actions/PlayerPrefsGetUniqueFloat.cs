/*
 * Reads a float from Unity PlayerPrefs using the target's UniqueId.uniqueId as the key. The result
 * goes into storeFloat, and defaultValue is used when nothing is saved under that key.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("PlayerPrefs")]
	[Tooltip("Returns the value corresponding to key in the preference file if it exists. Must have a UniqueId component attached")]
	public class PlayerPrefsGetUniqueFloat : FsmStateAction
	{
		[CheckForComponent(typeof(UniqueId))]
		[Tooltip("Target for UniqueId, uses self by default.")]
		public FsmOwnerDefault target;

		[Tooltip("Store float value")]
		public FsmFloat storeFloat;

		[Tooltip("In-Case no return value is available")]
		public FsmFloat defaultValue;

		public override void Reset()
		{
			target = null;
			storeFloat = null;
			defaultValue = 0;
		}

		public override void OnEnter()
		{
			// A target without a UniqueId only logs an error, so storeFloat stays untouched.
			var owner = Fsm.GetOwnerDefaultTarget(target).GetComponent<UniqueId>();
			if (owner == null)
			{
				Debug.LogError("No UniqueId component attached");
				Finish();
				return;
			}

			var value = PlayerPrefs.GetFloat(owner.uniqueId, defaultValue.Value);
			if (storeFloat != null)
				storeFloat.Value = value;
			
			Finish();
		}
	}
}
