/*
 * Shows textLine in the current companion's DialogueBubble for displayTime seconds and finishes at
 * once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Trigger the companion to make a statement via speech bubble")]
	public class CompanionTalk : FsmStateAction {

		[Tooltip("Store the result in a GameObject variable.")]
		[RequiredField]
		public FsmString textLine;

		[Tooltip("Display time for the dialogue")]
		[RequiredField]
		public FsmFloat displayTime;

		public override void Reset() {
			textLine = null;
			displayTime = 3f;
		}

		public override void OnEnter() {
			var companion = Companion.CompanionManager.current.npc;
			// With no companion set, nothing is shown and the action just finishes.
			if (companion == null) {
				Finish();
				return;
			}

			var dialog = companion.GetComponentInChildren<DialogueBubble>();
			dialog.displayTime = displayTime.Value;
			dialog.SetTextOnly(textLine.Value);
			Finish();
		}
	}
}
