using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace Menu {
/// <summary>
/// Pairs a target object with the active state to give it.
/// </summary>
[System.Serializable]
public class ToggleElement {
	public GameObject target;
	public bool on;
}

/// <summary>
/// When the pointer enters or leaves, each listed target is set to its paired state, so one hover
/// can show some objects and hide others.
/// </summary>
public class MenuHoverEvent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	public List<ToggleElement> toggleEnter;
	public List<ToggleElement> toggleExit;
	
	public void OnPointerEnter(PointerEventData eventData) {
		// Entries are applied in list order, so when one target is listed twice, the later entry
		// wins.
		for(int i = 0, l = toggleEnter.Count; i < l; i++) {
			toggleEnter[i].target.SetActive(toggleEnter[i].on);
		}
	}

	public void OnPointerExit(PointerEventData eventData) {
		for(int i = 0, l = toggleExit.Count; i < l; i++) {
			toggleExit[i].target.SetActive(toggleExit[i].on);
		}
	}
}
}
