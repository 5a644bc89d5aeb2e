/*
 * Fades a full-screen overlay with an Animator whose overlay bool records whether the screen is
 * covered. FadeOut covers the screen and FadeIn uncovers it; if the screen is already in the
 * requested state, the callback runs at once. Otherwise the callback is stored, and PlayCallback
 * later runs and clears it. The Delay variants wait in a coroutine before fading.
 */
using UnityEngine;
using System.Collections;

public class CameraFade : MonoBehaviour {

	public delegate void Callback();
	public Callback callback;

	// Static method access
	public static CameraFade current;

	[SerializeField] Animator anim;

	[SerializeField] private bool debug = false;
	[SerializeField] GameObject debugTools;

	void Awake()
	{
		current = this;

		if (debug) {
			debugTools.SetActive(true);
			GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled = true;
		}
	}

	void Start()
	{
		FadeIn();
	}

	// On fade, we'll have the ability to call a function after the animation is complete
	public void FadeIn(Callback newCallback) {
		Log("Fade In");
		 if (!anim.GetBool("overlay")) {
			if (newCallback != null) {
				newCallback();
			}
			Log("FadeIn callback force called");
			return;
		}

		// Storing replaces any callback still pending from an earlier fade, so that earlier
		// callback never runs.
		callback = newCallback;
		// The clip names run opposite to the method names: FadeIn plays the FadeOut clip, which
		// removes the overlay.
		anim.Play("FadeOut");
		anim.SetBool("overlay", false);
	}

	public void FadeIn() {
		FadeIn(null);
	}

	public void FadeOut(Callback newCallback) {
		Log("Fade Out");
		if (anim.GetBool("overlay")) {
			if (newCallback != null) {
				newCallback();
			}
			Log("FadeOut callback force called");
			return;
		}

		callback = newCallback;
		anim.Play("FadeIn");
		anim.SetBool("overlay", true);
	}

	public void FadeOut() {
		FadeOut(null);
	}

	public void PlayCallback() {
		if (callback != null) {
			callback();
			// Cleared after the call, so one fade ending cannot fire it twice.
			callback = null;
			Log("Callback fired");
		}

		Log("Fade Complete");
	}


	void Log(string message) {
		if (!debug) { return; }

		Debug.Log(message);
	}

	public void FadeOutDelay(float delay, Callback newCallback = null)
	{
		StartCoroutine(FadeOutDelayCoroutine(delay, newCallback));
	}

	public void FadeInDelay(float delay, Callback newCallback = null)
	{
		StartCoroutine(FadeInDelayCoroutine(delay, newCallback));
	}

	IEnumerator FadeOutDelayCoroutine(float delay, Callback newCallback)
	{
		// The wait runs in a coroutine, so it stops if this object is deactivated or destroyed.
		yield return new WaitForSeconds(delay);

		FadeOut(newCallback);
	}

	IEnumerator FadeInDelayCoroutine(float delay, Callback newCallback)
	{
		yield return new WaitForSeconds(delay);

		FadeIn(newCallback);
	}
}
