/*
 * Saves a boolean preference under the target's UniqueId.uniqueId through PlayerPrefsExt. A
 * matching read action with the same target can later get the value back.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("PlayerPrefs")]
	[Tooltip("Sets a specific bool key in player prefs. Must have a UniqueId component attached")]
	public class PlayerPrefsSetUniqueBool : FsmStateAction
	{
		[CheckForComponent(typeof(UniqueId))]
		[Tooltip("Target for UniqueId, uses self by default.")]
		public FsmOwnerDefault target;

		[Tooltip("Value to set on the key")]
		public FsmBool newValue;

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
			
			// The uniqueId is the whole key, so two objects that share an id overwrite each
			// other's flag.
			PlayerPrefsExt.SetBool(owner.uniqueId, newValue.Value);
			
			Finish();
		}
	}
}
