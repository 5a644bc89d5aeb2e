/*
 * Writes several boolean preferences in one step through PlayerPrefsExt. Each keys[i] is paired
 * with values[i].
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("PlayerPrefs")]
	[Tooltip("Sets the value of the preference identified by key.")]
	public class PlayerPrefsSetBool : FsmStateAction
	{
		[CompoundArray("Count", "Key", "Value")]
		[Tooltip("Case sensitive key.")]
		public FsmString[] keys;
		
		public FsmBool[] values;

		public override void Reset()
		{
			keys = new FsmString[1];
			values = new FsmBool[1];
		}

		public override void OnEnter()
		{
			for (var i = 0; i < keys.Length; i++)
			{
				// None or empty keys are skipped, so an unfilled row in the array writes nothing.
				if (!keys[i].IsNone && (!keys[i].Value.Equals(string.Empty)))
				{
					PlayerPrefsExt.SetBool(keys[i].Value, values[i].Value);
				}
			}

			Finish();
		}
	}
}
