// Stand-in for PlayMaker's stock action Wait: finishes once its time in seconds of game time has
// passed since its state was entered.
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class Wait : FsmStateAction
	{
		public FsmFloat time;
		float startTime;

		public override void Reset()
		{
			time = 1f;
		}

		public override void OnEnter()
		{
			startTime = Time.time;
		}

		public override void OnUpdate()
		{
			if (Time.time - startTime >= time.Value) {
				Finish();
			}
		}
	}
}
