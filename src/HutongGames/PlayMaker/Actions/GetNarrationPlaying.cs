/*
 * Reports whether EldradNarration is busy by firing trueEvent or falseEvent. It checks once on
 * entry, or polls in OnUpdate when everyFrame is set.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Narration")]
	[Tooltip("Detect if narration is currently firing")]
	public class GetNarrationPlaying : FsmStateAction {
		public FsmEvent trueEvent;
		public FsmEvent falseEvent;

		[Tooltip("Check every frame")]
		[RequiredField]
		public FsmBool everyFrame;



		/// <summary>
		/// Cached in OnEnter so that PlayCheck in OnUpdate reuses the same instance.
		/// </summary>
		EldradNarration eldrad;

		public override void Reset() {
			trueEvent = null;
			falseEvent = null;
			everyFrame = false;
		}

		public override void OnEnter() {
			eldrad = EldradNarration.current;

			// In every-frame mode, the first check happens in the first OnUpdate rather than in
			// OnEnter.
			if (!everyFrame.Value) {
				PlayCheck();
				Finish();
			}
		}

		public override void OnUpdate() {
			PlayCheck();
		}

		void PlayCheck() {
			// Queued clips count as narration even when the audio source is momentarily not
			// playing.
			bool narrationPlaying = eldrad.clips.Count > 0 || eldrad.audio.isPlaying;

			// Finish is only called after an event fires. If the matching event is unassigned,
			// every-frame mode keeps polling.
			if (!narrationPlaying && falseEvent != null) {
				Fsm.Event(falseEvent);
				Finish();
			} else if (narrationPlaying && trueEvent != null) {
				Fsm.Event(trueEvent);
				Finish();
			}
		}
	}
}
