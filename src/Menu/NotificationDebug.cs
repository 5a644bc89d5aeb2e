/*
 * On click, posts the input field's current text to the linked Notification as a message.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Menu {
	public class NotificationDebug : MonoBehaviour, IPointerClickHandler {
		[SerializeField] private InputField messageInput;
		[SerializeField] private Notification notify;

		public void OnPointerClick(PointerEventData eventData) {
			notify.AddMessage(messageInput.text);
		}
	}
}
