/*
 * Test UI hooks that send an input field's text to a dialogue bubble as plain, auto-fading or
 * multi-line text. The multi-line form splits the text into fixed-size character chunks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DialogueBubbleDebug : MonoBehaviour {
	[SerializeField] private DialogueBubble dialogueBubble;

	[SerializeField] private InputField input;

	[Tooltip("Number of characters for each multi-text entry")]
	[SerializeField] private int charChunkCount = 12;

	public void SetText () {
		dialogueBubble.SetText(input.text);
	}

	public void SetTextFade () {
		dialogueBubble.SetText(input.text, true);
	}

	public void SetTextMulti () {
		dialogueBubble.SetText(SplitIntoChunks(input.text, charChunkCount));
	}

	/// <summary>
	/// For example, 30 characters with chunkSize 12 give chunks of 12, 12 and 6 characters; an
	/// empty string gives an empty list.
	/// </summary>
	private List<string> SplitIntoChunks(string text, int chunkSize) {
		List<string> chunks = new List<string>();
         int charCount = 0;
         while (text.Length > charCount) {
             int size = Mathf.Min(chunkSize, text.Length - charCount);
             chunks.Add(text.Substring(charCount, size));
             charCount += size;
         }
         return chunks;
     }
}
