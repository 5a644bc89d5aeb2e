/*
 * A torch light whose on or off state is saved through PlayerPrefsExt under a UniqueId, taken from
 * this object when none is assigned; with no id nothing is saved. Awake restores the saved state,
 * using the inspector value as the default, and applies it. A trigger entered by an object tagged
 * Friendly puts the torch out when extinguishable, and OnFire lights it. Each change sets the
 * animator's Enabled flag, toggles the light and saves the state.
 */
using UnityEngine;

public class Torch : MonoBehaviour {
	[SerializeField]
	private Light lightSource;
	
	[SerializeField]
	private Animator anim;
	
	[SerializeField]
	private bool on;
	
	[Tooltip("Leave blank to use self")]
	[SerializeField]
	private UniqueId id;
	
	[SerializeField] [Header("Sound Effects")]
	private string enableSound;
	
	[SerializeField]
	private string disableSound;
	
	[SerializeField]
	private bool extinguishable = true;
	
	void Awake () {
		if (anim == null) {
			anim = GetComponent<Animator>();
		}
		
		if (id == null) {
			id = GetComponent<UniqueId>();
		}
		if (id != null) {
			on = PlayerPrefsExt.GetBool(id.uniqueId, on);
		}
		if (on) {
			TurnOn();
		} else {
			TurnOff();
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (!extinguishable || other.tag != "Friendly") {
			return;
		}
		
		// The sound plays only if the light was lit, checked before TurnOff changes it.
		if (!string.IsNullOrEmpty(disableSound) && lightSource.enabled) {
			MasterAudio.PlaySound3DAndForget(disableSound, transform, true);
		}
		
		TurnOff();
	}
	
	private void OnFire() {
		if (!string.IsNullOrEmpty(enableSound) && !lightSource.enabled) {
			MasterAudio.PlaySound3DAndForget(enableSound, transform, true);
		}
		
		TurnOn();
	}
	
	private void TurnOn() {
		if (anim != null) {
			anim.SetBool("Enabled", true);
		}
		lightSource.enabled = true;
		if (id != null) {
			PlayerPrefsExt.SetBool(id.uniqueId, true);
		}
	}
	
	private void TurnOff() {
		if (anim != null) {
			anim.SetBool("Enabled", false);
		}
		lightSource.enabled = false;
		if (id != null) {
			PlayerPrefsExt.SetBool(id.uniqueId, false);
		}
	}
}
