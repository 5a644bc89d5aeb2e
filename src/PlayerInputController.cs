using UnityEngine;

/// <summary>
/// Switches player and menu input together; other scripts reach it through the static current
/// reference.
/// </summary>
public class PlayerInputController : MonoBehaviour {
    
    public static PlayerInputController current;
    
	private PlayerInputMonitor monitor;
    private PlayMakerFSM menu;
    private bool inputEnabled;
    
    void Awake()
    {
        current = this;
    }
    
    //switch input on/off based on our current status
    public void Toggle()
    {
        // inputEnabled starts false, so the first parameterless Toggle enables input.
        this.Toggle(!inputEnabled);
    }
    
    public void Toggle(bool enableInput)
    {
		//disable the  player input monitor
		GameObject player = PlayerAPI.current.gameObject;
		
		// Looked up on first use and cached. A missing monitor is looked up again on the next
		// call.
		if(this.monitor == null) {
			this.monitor = player != null ? player.GetComponent<PlayerInputMonitor>() : null;
		}
		
		//disable the menu_api input PlayMaker FSM
		if(this.menu == null) {
			GameObject menuApi = GameObject.FindGameObjectWithTag("MenuApi");
			this.menu = menuApi != null ? menuApi.GetComponent<PlayMakerFSM>() : null;
		}
		
		//disable them
		if(monitor != null) {
			// The monitor's flag is the inverse of enableInput.
			monitor.disableInput = !enableInput;
		}
		if(menu != null) {
			this.menu.enabled = enableInput;
		}
		this.inputEnabled = enableInput;
    }
	
}
