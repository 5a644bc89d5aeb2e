/*
 * Plain gallery entry data; SetText pushes its name and description into the linked title and
 * description Text components.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Menu {
	public class GalleryItem : MonoBehaviour {

		public string displayName;
		public string desc;
		public string category;
		public Text textTitle;
		public Text textDesc;
		public int quantity = 1;

		public void SetText () {
			textTitle.text = displayName;
			textDesc.text = desc;
		}

	}

}
