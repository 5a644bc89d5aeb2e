/*
 * Builds a list of quests and a detail panel for the quest that has focus. Awake removes
 * placeholder children and clears the panel. Start reads quests from the QuestManager on this
 * object, sorts them, spawns one item per quest and selects the first. Each spawned QuestListItem
 * keeps a back-reference and calls SetDetails on hover or selection, which rewrites the title,
 * description, completion message and task points.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem.Jalronia;
using System.Linq;
using System;

namespace Menu {
	public class QuestList : MonoBehaviour {

		/// <summary>
		/// Spawned once per quest in Populate, so it must carry a QuestListItem and a method that
		/// answers the SetQuestDetails message.
		/// </summary>
		[SerializeField] private GameObject itemPrefab;

		private QuestManager questManager;

		[SerializeField, Header("Hover Output")]
		private Text titleOutput;
		[SerializeField] 
		private Text descOutput;
		[SerializeField] 
		private Text completeOutput;

		[SerializeField] 
		private Transform questPoints;
		[SerializeField] 
		private GameObject questPointPrefab;

		[SerializeField, Range(0,1)]
		private float questPointCompleteAlpha;


		private void Awake() {
			// destroy all editor items
			foreach (Transform child in transform) {
				// Destroy is deferred to the end of the frame, so removing children while
				// iterating the transform does not disturb the loop.
				Destroy(child.gameObject);
			}
			// reset values
			SetDetails();
		}
		private void Start() {
			Populate();
		}
		/// <summary>
		/// Private, but SendMessage can reach it by name, as WindowEvents.ForceFocus does with its
		/// default "SetFocus" message.
		/// </summary>
		private void SetFocus() {
			SetFocus( transform.GetChild(0).gameObject );
		}
		private void SetFocus(GameObject go) {
			if (go != null) {
				UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject( go );
			}
		}
		private void Populate() {
			questManager = GetComponent<QuestManager>();

			// get all quests and order them by the status type. Sidequests last
			var lib = questManager.GetQuestList();
			// OrderBy is stable and false sorts before true, so within each statusPriority the
			// main quests come first and the sidequests last.
			lib = lib.OrderBy(q => q.statusPriority).ThenBy(q => q.sidequest).ToList();

			// instatiate a prefab for each quest
			GameObject first = null;
			foreach (var q in lib) {
				var go = (GameObject)Instantiate( itemPrefab );
				if (first == null) {
					first = go;
				}
				go.SendMessage("SetQuestDetails", q);
				go.GetComponent<QuestListItem>().questList = this;
				go.transform.SetParent( transform );
				// SetParent keeps the world transform by default, which changes the local scale
				// under a scaled canvas, so resetting it restores the prefab's size.
				go.transform.localScale = Vector3.one;
			}
			// first stays null when there are no quests, and SetFocus then does nothing.
			SetFocus(first);
		}
		public void SetDetails(QuestItem q = null) {
			titleOutput.text = q == null ? string.Empty : q.name;
			descOutput.text = q == null ? string.Empty : q.description;

			// set the message status that was recived
			if (q == null) {
				completeOutput.gameObject.SetActive(false);
			} else {
				if (q.status == PixelCrushers.DialogueSystem.QuestState.Success) {
					completeOutput.gameObject.SetActive(true);
					completeOutput.text = q.messageSuccess;
				}
				else if (q.status == PixelCrushers.DialogueSystem.QuestState.Failure) {
					completeOutput.gameObject.SetActive(true);
					completeOutput.text = q.messageFailure;
				}
				else {
					completeOutput.gameObject.SetActive(false);
				}
			}

			// destroy all spawned point goaljs
			foreach (Transform t in questPoints) {
				Destroy(t.gameObject);
			}

			// exit now if there is no quest available
			if (q == null) {
				// A null quest, as passed from Awake, leaves the panel empty with no points.
				return;
			}

			// spawn new quest point
			foreach (var t in q.tasks) {
				// Tasks without a name get no point.
				if (String.IsNullOrEmpty(t.name)) {
					continue;
				}
				// Completed tasks draw both text and graphic at questPointCompleteAlpha, and
				// active tasks keep the prefab's opacity. Tasks in any other state get no point.
				if (t.status == PixelCrushers.DialogueSystem.QuestState.Success) {
					GameObject go = (GameObject)Instantiate(questPointPrefab);

					// configure translucent text
					Text txt = go.transform.Find("Text").GetComponent<Text>();
					txt.text = t.name;
					Color txtColor = txt.color;
					txtColor.a = questPointCompleteAlpha;
					txt.color = txtColor;

					// configure translucent gfx
					Image img = go.transform.Find("Graphic").GetComponent<Image>();
					Color imgColor = img.color;
					imgColor.a = questPointCompleteAlpha;
					img.color = imgColor;
					
					// set its parent transform properties
					go.transform.SetParent( questPoints );
					go.transform.localScale = Vector3.one;

				} else if (t.status == PixelCrushers.DialogueSystem.QuestState.Active) {
					GameObject go = (GameObject)Instantiate(questPointPrefab);

					// set button text information
					Text txt = go.transform.Find("Text").GetComponent<Text>();
					txt.text = t.name;

					// set its parent transform properties
					go.transform.SetParent( questPoints );
					go.transform.localScale = Vector3.one;
				}
			}

		}
	}
}
