/*
 * Makes sibling buttons act as a radio group. A click, or isActive being set at Start, returns
 * every ActiveClick under the same parent to its default sprite, then shows the active sprite on
 * this one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Menu {
	[RequireComponent (typeof(Button))]  //For highlights
	[RequireComponent (typeof(Image))]  //For highlights
	public class ActiveClick : MonoBehaviour, IPointerClickHandler {

		private Image image;
		[SerializeField] private Sprite activeImage;
		private Sprite defaultImage;
		public bool isActive;

		private void Awake () {
			image = GetComponent<Image>();
			defaultImage = image.sprite;
		}

		private void Start () {
			if(isActive) {
				SetMenu();
			}
		}

		public void OnPointerClick(PointerEventData eventData) {
			SetMenu();
		}

		public void SetMenu() {
			var motherObject = transform.parent;
			// GetComponentsInChildren on the parent includes this object and any nested
			// descendants, so this object is cleared too and then reactivated below.
			var siblings = motherObject.GetComponentsInChildren<ActiveClick>();

			//Clear all siblings
			foreach(var item in siblings) {
				item.Clear();
			}

			//Activate self
			image.sprite = activeImage;
			isActive = true;
		}

		public void Clear () {
			image.sprite = defaultImage;
			isActive = false;
		}

	}

}
