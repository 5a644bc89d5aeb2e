using UnityEngine.UI;
using UnityEngine;

public class ToggleMenu : MonoBehaviour {

	private PlayMakerFSM menuManger;

	[SerializeField, Tooltip("Only run when there is no menu manager available")]
	private GameObject disableTarget;

	[SerializeField]
	private string FsmMessage = "PLAY";


	private void Awake() {
		// mm is null when MenuApi is absent, and Toggle then only deactivates disableTarget.
		var mm = GameObjectExt.FindClone("_Shared/MenuApi");
		if (mm != null) {
			menuManger = mm.GetComponent<PlayMakerFSM>();
		}
	}
	public void Toggle() {
		if (menuManger != null) {
			menuManger.SendEvent(FsmMessage);
		}
		// Runs whenever disableTarget is assigned, whether or not a manager was found.
		if (disableTarget != null) {
			disableTarget.SetActive(false);
		}
	}
}
