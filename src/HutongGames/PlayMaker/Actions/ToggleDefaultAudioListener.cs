/*
 * Turns the AudioListener on the object found under "_MainCamera" on or off, according to enable,
 * and finishes in the same frame.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory(ActionCategory.Audio)]
    [Tooltip("Toggle the default audio listener which is on the master shared camera")]
    public class ToggleDefaultAudioListener : FsmStateAction {
        [Tooltip("The GameObject with an AudioSource component.")]
        public FsmBool enable;

        public override void Reset() {
            enable = null;
        }

        public override void OnEnter() {
            var cam = GameObjectExt.FindClone("_MainCamera");

            var listener = cam.GetComponent<AudioListener>();
            listener.enabled = enable.Value;
            Finish();
        }
    }
}
