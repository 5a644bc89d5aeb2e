using UnityEngine;

namespace Menu {
/// <summary>
/// The first instance becomes current; any later copy destroys itself, using a static flag. Toggle
/// shows or hides every child.
/// </summary>
public class HudController : MonoBehaviour {
	public static HudController current;
	private static bool created = false;
	[Tooltip("Disable all instances, debug purposes only")] public bool disable;

	private bool show = true;

	void Awake() {
		if(created || disable) {
			Destroy(gameObject);
			return;
		}
		created = true;
		current = this;
	}

	public void Toggle() {
		// Flips the last state that was set, not each child's actual state.
		Toggle(!show);
	}

	public void Toggle(bool show) {
		// Only direct children are toggled; deeper objects follow their parent's active state.
		foreach(Transform child in transform) {
			child.gameObject.SetActive(show);
		}

		this.show = show;
	}
}
}
