/*
 * Cutscene actor action that shows a dialogue bubble with fixed text when triggered and takes it
 * down when it ends. Reverse playback runs the two steps the other way round. It records each
 * actor's active state so the cutscene can restore it.
 */
using System.Collections.Generic;
using UnityEngine;
using CinemaDirector;
using CinemaDirector.Helpers;

namespace CinemaDirector
{
    [CutsceneItem("Dialogue Bubble", "Play", CutsceneItemGenre.ActorItem)]
    public class DialogueBubblePlay : CinemaActorAction, IRevertable
    {
        private DialogueBubble bubble;
        private RevertMode editorRevertMode;
        private RevertMode runtimeRevertMode;

        [TextArea(2,5)]
        public string displayText;

        public bool fadeOnComplete = true;

        public override void Trigger(GameObject actor)
        {
            // The bubble is looked up once and reused on later triggers, so it comes from the
            // first actor this action fires on.
            if(bubble == null) {
                bubble = actor.GetComponent<DialogueBubble>();
            }
            if(bubble == null) {
                Debug.LogError("No dialogue bubble attached in animator");
                return;
            }

            bubble.gameObject.SetActive(true);
            // Uses the overload without auto-fade, so the bubble stays up until End hides it.
            bubble.SetText(displayText);
        }

        public override void End(GameObject actor)
        {
            if(bubble == null) {
                return;
            }

            // In play mode Hide lets the animator take the bubble down, and with fadeOnComplete
            // false the bubble stays shown. While scrubbing in the editor the object is simply
            // deactivated.
            if(Application.isPlaying) {
                if(fadeOnComplete) {
                    bubble.Hide();
                }
            } else {
                bubble.gameObject.SetActive(false);
            }
        }

        public RevertInfo[] CacheState()
        {
            List<Transform> actors = new List<Transform>(GetActors());
            List<RevertInfo> cachedState = new List<RevertInfo>();

            foreach (Transform t in actors)
            {
                if (t != null)
                {
                    // Stores activeSelf per actor so a revert can call SetActive with the value it
                    // had before the cutscene; null actors are skipped.
                    cachedState.Add(new RevertInfo(this, t.gameObject, "SetActive", t.gameObject.activeSelf));
                }
            }

            return cachedState.ToArray();
        }

        /// <summary>
        /// Playing backwards past the start undoes the show, and going backwards past the end
        /// re-shows it.
        /// </summary>
        public override void ReverseTrigger(GameObject Actor)
        {
            End(Actor);
        }

        public override void ReverseEnd(GameObject Actor)
        {
            Trigger(Actor);
        }

        public RevertMode EditorRevertMode
        {
            get { return editorRevertMode; }
            set { editorRevertMode = value; }
        }

        public RevertMode RuntimeRevertMode
        {
            get { return runtimeRevertMode; }
            set { runtimeRevertMode = value; }
        }
    }
}
