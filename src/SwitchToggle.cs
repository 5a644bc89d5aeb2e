/*
 * Hides the sprite and disables the collider on OnSwitchEnter, then restores both on OnSwitchExit.
 */
using UnityEngine;

public class SwitchToggle : MonoBehaviour {
	SpriteRenderer sprite;

	void Awake() {
		sprite = GetComponent <SpriteRenderer>();
	}

	public void OnSwitchEnter() {
		sprite.enabled = false;
		collider2D.enabled = false;
	}

	public void OnSwitchExit() {
		sprite.enabled = true;
		collider2D.enabled = true;
	}
}
