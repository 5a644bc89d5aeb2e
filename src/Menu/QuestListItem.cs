/*
 * One row of the quest list. It shows a quest's name and its type and status icons, and pushes
 * that quest to its QuestList's detail panel when hovered by the pointer or selected through
 * navigation.
 */
using PixelCrushers.DialogueSystem.Jalronia;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Menu {
	public class QuestListItem : MonoBehaviour, IPointerEnterHandler, ISelectHandler {

		private QuestItem details;
		[HideInInspector]
		public QuestList questList;

		/// <summary>
		/// Invoked through SendMessage from QuestList.Populate. Only sidequests swap the type
		/// icons, and only Success or Failure swap the status icons; every other case keeps the
		/// prefab's defaults.
		/// </summary>
		private void SetQuestDetails(QuestItem q) {
			details = q;
			Text disp = transform.Find("Title").GetComponent<Text>();
			disp.text = q.name;
			if (q.sidequest) {
				transform.Find("Type/Sidequest").gameObject.SetActive(true);
				transform.Find("Type/Primary").gameObject.SetActive(false);
			}
			if (q.status == PixelCrushers.DialogueSystem.QuestState.Success) {
				transform.Find("Status/Active").gameObject.SetActive(false);
				transform.Find("Status/Success").gameObject.SetActive(true);
			}
			else if (q.status == PixelCrushers.DialogueSystem.QuestState.Failure) {
				transform.Find("Status/Active").gameObject.SetActive(false);
				transform.Find("Status/Failure").gameObject.SetActive(true);
			}
		}
		public void OnPointerEnter(PointerEventData eventData) {
			if (questList == null) {
				return;
			}
			questList.SetDetails(details);
		}
		public void OnSelect(BaseEventData eventData) {
			if (questList == null) {
				return;
			}
			questList.SetDetails(details);
		}
	}
}
