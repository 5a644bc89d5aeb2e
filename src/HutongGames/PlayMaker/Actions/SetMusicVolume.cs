/*
 * Sets the shared MusicApi volume to targetVolume, either at once or over transitionTime seconds,
 * and finishes in the same frame.
 */
namespace HutongGames.PlayMaker.Actions {
	[ActionCategory(ActionCategory.Audio)]
	[Tooltip("Play an audio track by ID of the music manager API")]
	public class SetMusicVolume : FsmStateAction {
		
		[HasFloatSlider(0, 10)]
		public FsmFloat transitionTime;

		[HasFloatSlider(0, 1)]
		[RequiredField]
		public FsmFloat targetVolume;

		public override void Reset() {
			transitionTime = 1;
			targetVolume = 1;
		}
		
		public override void OnEnter() {
			var api = Music.MusicApi.current;

			// Exactly zero takes the immediate SetVolume path. Any other value, including a
			// negative one, goes to TransitionVolume.
			if (transitionTime.Value == 0) {
				api.SetVolume(targetVolume.Value);
			} else {
				api.TransitionVolume(targetVolume.Value, transitionTime.Value);
			}
			Finish();
		}
    }
}
