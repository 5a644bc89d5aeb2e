using UnityEngine;
using Rewired;

/*
Looks for certain keys to monitor input types. Used to accomodate prompt images.
*/
public class InputMonitor : MonoBehaviour {
	Player p;
	public string targetName = "Keyboard";

	void Awake() {
		// Watches only the first Rewired player.
		p = ReInput.players.GetPlayer(0);
	}

	//Check type of controller by its name
	private bool IsHardwareType(string typeName) {
		Controller controller = p.controllers.GetLastActiveController(ControllerType.Joystick);
		//Joystick found
		if(controller != null) {
			return controller.name.Contains(typeName);
		}
		return false;
	}

	void Update() {
		// Only changes on a frame with a key or button press; with no press the previous prompt
		// set stays.
		if(!Input.anyKeyDown) return;

		// A joystick name takes priority over keys, so once an Xbox or Sony pad has been active
		// its type wins on any press.
		if(IsHardwareType("Xbox")) {
			targetName = "Gamepad";
		}
		else if(IsHardwareType("Sony")) {
			targetName = "Sony";
		}
		else if(Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D)) {
			targetName = "Mouse";
		}
		else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.RightArrow)) {
			targetName = "Keyboard";
		}
	}
}
