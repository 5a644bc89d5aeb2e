/*
 * Reads a boolean preference whose key is the target's UniqueId.uniqueId string. It optionally
 * stores the result and sends falseEvent or trueEvent to match it, which gives each object its own
 * saved flag.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("PlayerPrefs")]
	[Tooltip("Returns the value corresponding to key in the preference file if it exists. Must have a UniqueId component attached")]
	public class PlayerPrefsGetUniqueBool : FsmStateAction
	{
		[CheckForComponent(typeof(UniqueId))]
		[Tooltip("Target for UniqueId, uses self by default.")]
		public FsmOwnerDefault target;

		[Tooltip("Store bool value")]
		public FsmBool storeBool;

		[Tooltip("Current bool value is equal to false")]
		public FsmEvent falseEvent;

		[Tooltip("Current bool value is equal to true")]
		public FsmEvent trueEvent;

		[Tooltip("In-Case no return value is avaialable")]
		public FsmBool defaultValue;

		public override void Reset()
		{
			target = null;
			trueEvent = null;
			falseEvent = null;
			defaultValue = false;
		}

		public override void OnEnter()
		{
			var owner = Fsm.GetOwnerDefaultTarget(target).GetComponent<UniqueId>();
			// Without a UniqueId the action logs an error and finishes with nothing stored and no
			// event sent.
			if (owner == null)
			{
				Debug.LogError("No UniqueId component attached");
				Finish();
				return;
			}

			// PlayerPrefsExt.GetBool returns defaultValue when no value is stored under this
			// object's id.
			var value = PlayerPrefsExt.GetBool(owner.uniqueId, defaultValue.Value);
			if (storeBool != null)
				storeBool.Value = value;
			
			// At most one event fires, and only the one matching the value. If that event is
			// unset, the state does not change.
			if (!value && falseEvent != null)
				Fsm.Event(falseEvent);
			else if (value && trueEvent != null)
				Fsm.Event(trueEvent);
			
			Finish();
		}
	}
}
