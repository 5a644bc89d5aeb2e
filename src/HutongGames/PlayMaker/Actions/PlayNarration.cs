/*
 * Hands an audio clip to EldradNarration.current to play.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Narration")]
	[Tooltip("Plays a narration file and automatically adds subtitles based upon the name")]
	public class PlayNarration : FsmStateAction {
		[RequiredField]
		[Title("Audio Clip")]
		[ObjectType(typeof(AudioClip))]
		public FsmObject audioFile;

		public override void Reset() {
			audioFile = null;
		}

		public override void OnEnter() {
			// The object is cast with as, so a value that is not an AudioClip arrives as null.
			// OnEnter does not call Finish, so the action stays active until the state exits.
			EldradNarration.current.Play(audioFile.Value as AudioClip);
		}
	}
}
