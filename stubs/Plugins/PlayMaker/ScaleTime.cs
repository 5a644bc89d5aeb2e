// Stand-in for PlayMaker's stock action Scale Time: sets the game's time scale as its state is
// entered.
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class ScaleTime : FsmStateAction
	{
		public FsmFloat timeScale;

		public override void Reset()
		{
			timeScale = 1f;
		}

		public override void OnEnter()
		{
			Time.timeScale = timeScale.Value;
			Finish();
		}
	}
}
