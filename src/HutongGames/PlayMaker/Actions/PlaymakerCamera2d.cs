/*
 * Holds two camera actions, and each finishes in the frame it starts. SetMainCamera2d moves the
 * MainCamera tag and the active state to a given object, or back to the Camera2DFollow singleton's
 * object. CameraAdjustment2d passes offset, zoom and duration to the Camera2DFollow on whichever
 * camera is currently main.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory(ActionCategory.ScriptControl)]
	[Tooltip("Sets the main camera.")]
	public class SetMainCamera2d : FsmStateAction {
		
		[CheckForComponent(typeof(Camera))]
		[Tooltip("The GameObject to set as the main camera (should have a Camera component).")]
		public FsmGameObject gameObject;

        [Tooltip("Restore the original camera that defaults to following the player")]
        public FsmBool restoreOriginal;

		public override void Reset() {
			gameObject = null;
		}
		
		public override void OnEnter() {
			// A set gameObject takes priority over restoreOriginal. With neither set, nothing
			// changes.
			if (gameObject.Value != null) {
                SetCamera(gameObject.Value);
            } else if (restoreOriginal.Value) {
                SetCamera(Camera2DFollow.current.gameObject);
            }

			Finish();
		}

        void SetCamera(GameObject go) {
            if (go == null) {
				return;
			}

            // Camera.main is found through the MainCamera tag, so the old camera is captured
            // before the tags change. Afterwards Camera.main may return the new object.
            var old = Camera.main.gameObject;
            Camera.main.gameObject.tag = "Untagged";
            go.tag = "MainCamera";

            // If go is already the main camera, it is deactivated and then reactivated, so there
            // is no net change.
            old.SetActive(false);

            go.SetActive(true);
        }
	}

	[ActionCategory(ActionCategory.ScriptControl)]
	[Tooltip("Adjusts the main camera (assuming it has a Camera2DFollow component attached")]
	public class CameraAdjustment2d : FsmStateAction {

        [Tooltip("Offset the camera's position from the center")]
        [RequiredField]
        public FsmVector2 offset;

        [Tooltip("Distance from the camera to the player")]
        [RequiredField]
        public FsmFloat zoom;

		[Tooltip("How long the camera should take to fully adjust to the passed settings")]
		[RequiredField]
		public FsmFloat adjustDuration;

		public override void Reset() {
            offset = new Vector2(0f, 1f);
			zoom = 5f;

			adjustDuration = 0f;
		}
		
		public override void OnEnter() {
			// Only the current main camera is checked. If SetMainCamera2d switched to an object
			// without Camera2DFollow, this logs the error and finishes.
			var cam = Camera.main.GetComponent<Camera2DFollow>();
			if (cam == null) {
				Debug.LogError("Failure to retrieve Camera2DFollow component from main camera");
				Finish();
				return;
			}

			cam.SetAdjustment(offset.Value, zoom.Value, adjustDuration.Value);

			Finish();
		}
    }
}
