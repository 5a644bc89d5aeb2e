/*
 * Stores the global listener volume (AudioListener.volume) in a float variable, once or on every
 * frame while the state is active.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Audio)]
	[Tooltip("Gets the global sound volume.")]
	public class GetGameVolume : FsmStateAction
	{
		[RequiredField]
		public FsmFloat storeVolume;

		public bool everyFrame;

		public override void Reset()
		{
			storeVolume = null;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			storeVolume.Value = AudioListener.volume;

			// In every-frame mode the action stays unfinished, so OnUpdate keeps refreshing the
			// value until the state exits.
			if (!everyFrame) {
				Finish();
			}
		}

		public override void OnUpdate()
		{
			storeVolume.Value = AudioListener.volume;
		}

	}
}
