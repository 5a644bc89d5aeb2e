using UnityEngine;

namespace Menu {
	public partial class GalleryController {

		/// <summary>
		/// Shows only the gallery items of a category; null shows them all, and "MISC" shows every
		/// category its blacklist leaves out of the misc filter.
		/// </summary>
		public void Filter (string category) {
			foreach (Transform child in gallery.transform) {
				string itemCategory = child.GetComponent<GalleryItem>().category;
				bool show = category == null || itemCategory == category
					|| (category == "MISC" && !miscBlacklist.ContainsKey(itemCategory));
				child.gameObject.SetActive(show);
			}

			filterOutput.text = category ?? "All";
			scroll.ForceScroll(1f);
		}

	}

}
