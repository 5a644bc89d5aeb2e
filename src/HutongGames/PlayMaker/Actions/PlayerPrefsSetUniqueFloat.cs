/*
 * Saves a float in Unity PlayerPrefs under the target's UniqueId.uniqueId. It pairs with the
 * unique float read action, which looks the value up by the same key.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("PlayerPrefs")]
	[Tooltip("Sets a specific float key in player prefs. Must have a UniqueId component attached")]
	public class PlayerPrefsSetUniqueFloat : FsmStateAction
	{
		[CheckForComponent(typeof(UniqueId))]
		[Tooltip("Target for UniqueId, uses self by default.")]
		public FsmOwnerDefault target;

		[Tooltip("Value to set on the key")]
		public FsmFloat newValue;

		public override void Reset()
		{
			target = null;
			newValue = null;
		}

		public override void OnEnter()
		{
			var owner = Fsm.GetOwnerDefaultTarget(target).GetComponent<UniqueId>();
			if (owner == null)
			{
				Debug.LogError("No UniqueId component attached");
				Finish();
				return;
			}
			
			// The key is the bare uniqueId string, so a bool and a float saved for the same object
			// use the same key.
			PlayerPrefs.SetFloat(owner.uniqueId, newValue.Value);
			
			Finish();
		}
	}
}
