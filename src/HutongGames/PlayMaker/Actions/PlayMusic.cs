/*
 * Plays a track by id on the shared MusicApi with a fade time and a start delay. An id the API
 * does not have logs an error and finishes without playing anything.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory(ActionCategory.Audio)]
	[Tooltip("Play an audio track by ID of the music manager API")]
	public class PlayMusic : FsmStateAction {
		
		[RequiredField]
		public FsmString trackId;

		[HasFloatSlider(0, 10)]
		public FsmFloat fadeTime;

		[HasFloatSlider(0, 10)]
		public FsmFloat startDelay;

		public override void Reset() {
			trackId = null;
			// Defaults are a one-second fade and no delay. The sliders offer 0 to 10 in the
			// inspector.
			fadeTime = 1;
			startDelay = 0;
		}
		
		public override void OnEnter() {
			var api = Music.MusicApi.current;
			if (!api.HasId(trackId.Value)) {
				Debug.LogError(string.Format("The passed music ID '{0}' does not exist. Please verify the ID is present in Music.MusicApi", trackId.Value));
				Finish();
				return;
			}

			Music.MusicApi.current.Play(trackId.Value, fadeTime.Value, startDelay.Value);
			Finish();
		}
	}
}
