using UnityEngine;
using Rewired;

public class SwitchManager : MonoBehaviour {
	public bool singleUse;
	public GameObject target;
	public Color debugLineColor;
	public bool on = false;
	bool monitorInput;
	InteractKey interactKey;
	Animator anim;
	Player p;

	void Awake() {
		p = ReInput.players.GetPlayer (0);
		interactKey = transform.Find("InteractKey").GetComponent<InteractKey>();
		anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Any collider in the trigger shows the prompt; the switch's layer meets only the player's.
	/// </summary>
	void OnTriggerEnter2D() {
		interactKey.OnShow();
		monitorInput = true;
	}
	
	void OnTriggerExit2D() {
		interactKey.OnHide();
		monitorInput = false;
	}

	void FixedUpdate() {
		anim.SetBool("on", on);
	}
	
	void Update(){
		if (target != null) { Debug.DrawLine(transform.position, target.transform.position, debugLineColor); }
		// Input is read only while something is inside the trigger.
		if (!monitorInput || !p.GetButtonDown("Interact")) { return; }

		if (on) {
			target.BroadcastMessage("OnSwitchExit", null, SendMessageOptions.DontRequireReceiver);
		} else {
			target.BroadcastMessage("OnSwitchEnter", null, SendMessageOptions.DontRequireReceiver);
		}
		on = !on;
		if (singleUse) {
			interactKey.OnHide();
			// Removes only this component, before its next FixedUpdate: the animator takes the new
			// state here.
			anim.SetBool("on", on);
			Destroy(this);
		}
	}
}
