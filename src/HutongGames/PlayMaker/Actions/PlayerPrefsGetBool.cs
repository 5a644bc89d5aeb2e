/*
 * Reads several boolean preferences in one step through PlayerPrefsExt. The keys and variables
 * arrays are paired by index, so keys[i] fills variables[i], and defaultValue covers keys with no
 * stored value.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("PlayerPrefs")]
	[Tooltip("Returns the value corresponding to key in the preference file if it exists.")]
	public class PlayerPrefsGetBool : FsmStateAction
	{
		[CompoundArray("Count", "Key", "Variable")]
		[Tooltip("Case sensitive key.")]
		public FsmString[] keys;

		[UIHint(HutongGames.PlayMaker.UIHint.Variable)]
		public FsmBool[] variables;

		[Tooltip("In-Case no return value is avaialable")]
		public FsmBool defaultValue;

		public override void Reset()
		{
			keys = new FsmString[1];
			variables = new FsmBool[1];
			defaultValue = false;
		}

		public override void OnEnter()
		{
			for (var i = 0; i < keys.Length; i++)
			{
				// Slots whose key is None or empty are skipped. Their variable keeps its earlier
				// value rather than receiving the default.
				if (!keys[i].IsNone && (!keys[i].Value.Equals(string.Empty)))
				{
					variables[i].Value = PlayerPrefsExt.GetBool(keys[i].Value, defaultValue.Value);
				}
			}

			Finish();
		}
	}
}
