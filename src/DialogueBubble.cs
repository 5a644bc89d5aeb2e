/*
 * Speech bubble driven by animator parameters. The setters write the text and the show and fadeOut
 * flags, and Update counts fadeTime down into the animator every frame. A list of lines plays one
 * after another, each shown for displayTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DialogueBubble : MonoBehaviour {

	[SerializeField] private Text txt;
	[SerializeField] private Animator anim;

	private float fadeTime;
	[Tooltip("Calculated per message displayed")]
	public float displayTime = 3f;

	private float lineDelay;
	private List<string> lines;
	public bool disableFade; 


	void Awake () {
		if (txt == null) txt = GetComponentInChildren<Text>();
		if (anim == null) anim = GetComponent<Animator>();
	}

	public void SetTextOnly(string t) {
		SetText(t, true);
	}

	public void SetText(string t, bool autoFade = false) {
		txt.text = t;
		fadeTime = displayTime;
		anim.SetBool("fadeOut", autoFade);
		anim.SetBool("show", true);
	}

	public void SetText(List<string> t) {
		// The list is kept and consumed, so the caller's list empties as lines are shown.
		lines = t;
		// An empty text gives no chunks: it shows as one empty line, as SetText("") does.
		if (lines.Count == 0) lines.Add("");
		SetNextLine();
		anim.SetBool("fadeOut", true);
		anim.SetBool("show", true);
	}

	void SetNextLine() {
		txt.text = lines[0];
		lines.RemoveAt(0);
		lineDelay = displayTime;
		// One second longer than the line delay. With displayTime 3, each line changes after 3 s,
		// and fadeTime reaches 0 one second after the last line's 3 s are up.
		fadeTime = displayTime + 1;
	}

	public void Show () {
		fadeTime = displayTime;
		anim.SetBool("fadeOut", false);
		anim.SetBool("show", true);
	}

	public void Hide () {
		fadeTime = displayTime;
		anim.SetBool("fadeOut", false);
		anim.SetBool("show", false);
	}

	void Update() {
		anim.SetFloat("fadeTime", fadeTime-=Time.deltaTime);

		lineDelay -= Time.deltaTime;
		// After the last line lineDelay keeps falling; only a new list restarts the sequence.
		if (lines != null && lines.Count > 0 && lineDelay < 0) {
			SetNextLine();
		}
	}
}
