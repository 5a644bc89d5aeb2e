using UnityEngine;
using System.Collections.Generic;

namespace Menu {
/// <summary>
/// Treats each direct child as a filter tab. Selecting a tab filters the gallery by the tab's
/// upper-cased name, with "ALL" meaning no filter. Next and previous cycle through the tabs,
/// wrapping at both ends.
/// </summary>
public class InventoryFilterManager : MonoBehaviour {
	[SerializeField] private Transform parentContainer;
	[SerializeField] private GalleryController gallery;

	private GameObject activeFilter;
	private List<GameObject>  filterItems = new List<GameObject>();
	private Dictionary<GameObject, int> filterItemIndex = new Dictionary<GameObject, int>();
	private int filterCurrent;
	
	void Awake() {
		// The first child starts as the active tab, which matches filterCurrent's default of 0.
		activeFilter = transform.GetChild(0).gameObject;	
		foreach(Transform child in transform) {
			filterItems.Add(child.gameObject);
		}
		
		for(int i = 0, l = filterItems.Count; i < l; i++) {
			filterItemIndex[filterItems[i]] = i;
		}
	}

	public void SetFilter(GameObject f) {
		// Choosing the tab that is already active does nothing, so cycling with a single tab never
		// refilters.
		if(activeFilter == f) {
			return;
		}
		
		activeFilter = f;
		// A tab named "Potions" filters on "POTIONS".
		string category = f.name.ToUpper();
		if(category == "ALL") {
			category = null;
		}
		gallery.Filter(category);
		
		f.SendMessage("SetMenu");
		// The tab must be one of the children collected in Awake; any other object throws
		// KeyNotFoundException here, after the gallery has already been filtered.
		filterCurrent = filterItemIndex[f];
	}

	public void NextFilter() {
		filterCurrent++;
		// For example, with 3 tabs, moving on from index 2 wraps back to 0.
		if(filterCurrent >= filterItems.Count) {
			filterCurrent = 0;
		}

		SetFilter(filterItems[filterCurrent]);
	}
	
	public void PrevFilter() {
		filterCurrent--;
		if(filterCurrent < 0) {
			filterCurrent = filterItems.Count - 1;
		}

		SetFilter(filterItems[filterCurrent]);
	}
}
}
