using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace Menu {
/// <summary>
/// Shows messages on screen one after another: items gained or lost, level-ups.
/// </summary>
public class Notification : MonoBehaviour {
	public static Notification current;

	[SerializeField] private Text output;
	[Tooltip("Seconds each message stays on screen")] [SerializeField] private float duration = 2f;

	private Queue<string> messages = new Queue<string>();
	private bool showing;

	void Awake() {
		current = this;
	}

	/// <summary>
	/// Informs the player a new item has been added
	/// </summary>
	public void AddItem(string itemId, int quantity) {
		AddMessage(string.Format("+{0} {1}", quantity, ItemName(itemId)));
	}

	public void RemoveItem(string itemId, int quantity) {
		AddMessage(string.Format("-{0} {1}", quantity, ItemName(itemId)));
	}

	/// <summary>
	/// Queued behind the message on screen, so each one is seen for the full duration.
	/// </summary>
	public void AddMessage(string message) {
		messages.Enqueue(message);
		if (!showing) {
			StartCoroutine(ShowMessages());
		}
	}

	string ItemName(string itemId) {
		return InventoryInterface.current.GetItem(itemId).details._name;
	}

	IEnumerator ShowMessages() {
		showing = true;
		while (messages.Count > 0) {
			output.text = messages.Dequeue();
			yield return new WaitForSeconds(duration);
		}
		output.text = string.Empty;
		showing = false;
	}
}
}
