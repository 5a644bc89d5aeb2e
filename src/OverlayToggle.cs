/*
 * Fades the listed sprites and mesh materials out while an object tagged Player is inside this 2D
 * trigger, and back in after it leaves, over fadeTime seconds.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * This script is used to dynamically fade objects as the
 * player enters the area is in. This is great for overlays that block the player
 * view.
 *
 */
// 2d physics...
[RequireComponent (typeof (BoxCollider2D))]
public class OverlayToggle : MonoBehaviour {

	[SerializeField]
	private List<SpriteRenderer> sprites;
	[SerializeField]
	private List<Renderer> meshes;

	private bool fadeOut;
	private float timePassed;
	[SerializeField]
	private float fadeTime = 0.2f;

	/// <summary>
	/// The last alpha written; Update stops fading once it reaches exactly 0 or 1.
	/// </summary>
	private float alphaColor = 1f;
	
	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag != "Player") {
			return;
		}
		// Resetting the timer restarts the fade from fully opaque, even if a fade-in was partway
		// through.
		timePassed = 0f;
		fadeOut = true;
	}
	void OnTriggerExit2D(Collider2D other) {
		if (other.tag != "Player") {
			return;
		}
		timePassed = 0f;
		fadeOut = false;
	}
	void Update() {
		timePassed += Time.deltaTime;

		if (fadeOut && alphaColor != 0f) {
			FadeOut();
		}
		else if ( ! fadeOut && alphaColor != 1f) {
			FadeIn();
		}
	}

	private void FadeOut() {
		// Mathf.Lerp clamps its factor, so once timePassed passes fadeTime the alpha lands on
		// exactly 0. For example, with fadeTime 0.2 and 0.1 s passed, the alpha is 0.5.
		alphaColor = Mathf.Lerp(1, 0, (timePassed / fadeTime));

		Color color;
		for (int i=0, j=sprites.Count; i < j; i++) {
			color = sprites[i].color;
			color.a = alphaColor;
			sprites[i].color = color;
		}
		for (int i=0, j=meshes.Count; i < j; i++) {
			color = meshes[i].material.color;
			color.a = alphaColor;
			meshes[i].material.color = color;
		}
	}
	private void FadeIn() {
		alphaColor = Mathf.Lerp(0, 1, (timePassed / fadeTime));

		Color color;
		for (int i=0, j=sprites.Count; i < j; i++) {
			color = sprites[i].color;
			color.a = alphaColor;
			sprites[i].color = color;
		}
		for (int i=0, j=meshes.Count; i < j; i++) {
			color = meshes[i].material.color;
			color.a = alphaColor;
			meshes[i].material.color = color;
		}
	}
}
