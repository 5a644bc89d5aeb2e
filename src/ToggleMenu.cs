/*
 * Toggle sends FsmMessage, default PLAY, to the PlayMakerFSM on the shared MenuApi object looked
 * up in Awake.
 */
using UnityEngine.UI;
using UnityEngine;

public class ToggleMenu : MonoBehaviour {

	private PlayMakerFSM menuManager;

	[SerializeField, Tooltip("Only run when there is no menu manager available")]
	private GameObject disableTarget;

	[SerializeField]
	private string FsmMessage = "PLAY";


	private void Awake() {
		// menuApi is null when MenuApi is absent, and Toggle then only deactivates disableTarget.
		var menuApi = GameObjectExt.FindClone("_Shared/MenuApi");
		if (menuApi != null) {
			menuManager = menuApi.GetComponent<PlayMakerFSM>();
		}
	}
	public void Toggle() {
		if (menuManager != null) {
			menuManager.SendEvent(FsmMessage);
		}
		// This runs whether or not an event was sent above.
		if (disableTarget != null) {
			disableTarget.SetActive(false);
		}
	}
}
