using UnityEngine;

namespace Menu {
public class MenuLauncher : MonoBehaviour {
	[SerializeField] private GameObject menuPrefab;

	private GameObject hud;
	private PlayMakerFSM menuManager;

	public void Awake() {
		// Both objects are looked up once here and reused by every Open and Close.
		menuManager = GameObjectExt.FindClone("_Shared/MenuApi").GetComponent<PlayMakerFSM>();
		hud = GameObjectExt.FindClone("_Shared/Hud");
	}
	
	public void Open() {
		//Don't reopen menu if time has stopped
		if(Time.timeScale == 0) {
			return;
		}
		
		//Instantiate the appropriate menu and pass this object as the target
		GameObject menu = (GameObject)Instantiate(menuPrefab);
		menu.SendMessage("Setup", gameObject);

		// A zero timescale also stops a second Open until Close runs.
		Time.timeScale = 0;
		menuManager.enabled = false;
		hud.SetActive(false);
	}

	public void Close() {
		// Close always resumes at timescale 1, whatever the timescale was before Open.
		Time.timeScale = 1;
		menuManager.enabled = true;
		hud.SetActive(true);
	}
}
}
