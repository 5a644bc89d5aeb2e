/*
 * Starts a fade in or out on the shared CameraFade. It finishes once that fade's callback has run,
 * sending finishEvent if one is set. Any other fadeType starts no fade and never sets complete.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory(ActionCategory.ScriptControl)]
	[Tooltip("Fade mechanism that utilizes the newer Unity 4.6 UI")]
	public class CameraFader : FsmStateAction {

		public FadeType fadeType;

		[Tooltip("Event to send when finished.")]
		public FsmEvent finishEvent;

		bool complete;

		public override void Reset() {
			fadeType = FadeType.fadeIn;
			finishEvent = null;
		}

		public override void OnEnter() {
			complete = false;
			if (fadeType == FadeType.fadeIn) {
				CameraFade.current.FadeIn(Callback);
			} else if (fadeType == FadeType.fadeOut) {
				CameraFade.current.FadeOut(Callback);
			}
		}

		public override void OnUpdate() {
			if (complete) {
				if (finishEvent != null) {
					Fsm.Event(finishEvent);
				}
				Finish();
			}
		}
		/// <summary>
		/// Only sets the flag. The event is sent from OnUpdate, on the next update after the fade
		/// ends.
		/// </summary>
		void Callback() {
			complete = true;
		}
	}
}
