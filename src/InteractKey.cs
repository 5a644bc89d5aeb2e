using UnityEngine;

/*
Use working directory to find current image id (by texture name, compared against Input types)
*/
[RequireComponent(typeof(SpriteRenderer))]
public class InteractKey : MonoBehaviour {
	private InputMonitor inputMonitor;
	//Animation Controller
	private Animator anim;
	//Currently active input target
	private string inputCurrent;

	void Start() {
		// Requires the shared input object to exist by name when Start runs.
		inputMonitor = GameObject.Find("_Shared/Input(Clone)").GetComponent<InputMonitor>();
		anim = GetComponent<Animator>();
		anim.SetBool("hide", true);
	}

	public void OnShow() {
		UpdateIcon();
		anim.SetBool("hide", false);
	}

	/// <summary>
	/// May run before Start, when a picked plant hides its key on load, so the Animator is taken
	/// here if Start has not taken it yet.
	/// </summary>
	public void OnHide() {
		if(anim == null) {
			anim = GetComponent<Animator>();
		}
		anim.SetBool("hide", true);
	}

	private void UpdateIcon() {
		// The animator flags are only rewritten when the input type changes; exactly one flag is
		// true.
		if(inputMonitor && inputMonitor.targetName != inputCurrent) {
			inputCurrent = inputMonitor.targetName;
			anim.SetBool("keyboard", "Keyboard" == inputCurrent);
			anim.SetBool("gamepad", "Gamepad" == inputCurrent);
			anim.SetBool("mouse", "Mouse" == inputCurrent);
			anim.SetBool("sony", "Sony" == inputCurrent);
		}
	}
}
