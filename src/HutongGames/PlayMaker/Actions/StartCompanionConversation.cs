/*
 * Points a Cinema Director ActorTrackGroup at the current companion's dialogue bubble and plays
 * the enclosing Cutscene. It then polls in OnUpdate until the cutscene goes inactive and fires
 * completeEvent.
 */
using UnityEngine;
using CinemaDirector;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Companion")]
	[Tooltip("Trigger's a companion conversation through a Cinema Director component")]
	public class StartCompanionConversation : FsmStateAction {
		[RequiredField]
		[CheckForComponent(typeof(ActorTrackGroup))]
		[Tooltip("Must have an Actor Track Group attached")]
		public FsmGameObject dialogueBubbleTarget;

		public FsmEvent completeEvent;


		/// <summary>
		/// Set in OnEnter and read by OnUpdate to detect when the cutscene has ended.
		/// </summary>
		private Cutscene cutscene;

		public override void Reset() {
			dialogueBubbleTarget = null;
		}

		public override void OnEnter() {
			// Cleared on each entry so that a cutscene from an earlier run is never polled.
			cutscene = null;
			GameObject npc = Companion.CompanionManager.current.npc;

			if (npc != null) {
				Transform dialogueBubbleTransform = npc.GetComponentInChildren<DialogueBubble>().transform;

				ActorTrackGroup atg = dialogueBubbleTarget.Value.GetComponent<ActorTrackGroup>();
				// Assigning the bubble's transform as the Actor makes the track group drive the
				// companion's own bubble.
				atg.Actor = dialogueBubbleTransform;

				// The Cutscene is searched on the track group's object and then its parents.
				cutscene = atg.GetComponentInParent<Cutscene>();

				if (cutscene != null) {
					cutscene.Play();
				}
			}

			// Finishes at once when there is no cutscene or no completeEvent. Otherwise OnUpdate
			// waits for the end.
			if (cutscene == null || completeEvent == null) {
				Finish();
			}
		}

		public override void OnUpdate() {
			// Polled each frame; the first frame the state reads Inactive, completeEvent fires and
			// the action finishes.
			if (cutscene.State == Cutscene.CutsceneState.Inactive) {
				Fsm.Event(completeEvent);
				Finish();
			}
		}
	}
}
