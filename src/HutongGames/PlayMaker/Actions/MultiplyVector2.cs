/*
 * Scales a Vector2 variable by an optional uniform factor and optional per-axis factors. The
 * result goes to storeResult, or back into the source variable when storeResult is None.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

	[ActionCategory("Vector2")]
	[Tooltip("Multiply a Vector2 component")]
	public class MultiplyVector2 : FsmStateAction
	{

		[RequiredField]
		public FsmVector2 vector2;
		[Tooltip("If left blank, value will replace previous vector 2")]

		public FsmVector2 storeResult;

		[Tooltip("Multiply all values")]
		public FsmFloat multiply;
		[Tooltip("Multiply X only")]
		public FsmFloat multiplyX;
		[Tooltip("Multply Y only")]
		public FsmFloat multiplyY;

		public override void Reset()
		{
			vector2 = null;
			storeResult = null;
			multiply = null;
			multiplyX = null;
			multiplyY = null;
		}

		public override void OnEnter()
		{	
			Vector2 value = vector2.Value;
		
			
			
			// Factors stack: the uniform one first, then per axis. (2,3) with multiply 2 and
			// multiplyX 3 gives (12,6). Factors that are None are skipped.
			if(!multiply.IsNone)
			{
				value = value * multiply.Value;
			}

			if(!multiplyX.IsNone)
			{
				value.x = value.x * multiplyX.Value;
			}
			
			if(!multiplyY.IsNone)
			{
				value.y = value.y * multiplyY.Value;
			}

			if(!storeResult.IsNone)
			{
				storeResult.Value = value;
			}
			else
			{
				vector2.Value = value;
			}

			Finish();
		}
		
	}

}
