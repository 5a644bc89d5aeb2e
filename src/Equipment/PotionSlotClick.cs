using UnityEngine;
using UnityEngine.EventSystems;

namespace Equipment {
/// <summary>
/// Handles a click on a belt slot: if the slot holds a potion, it runs that potion's OnClick and
/// then redraws the slot.
/// </summary>
public class PotionSlotClick : MonoBehaviour, IPointerClickHandler {
	private PotionSlot slot;
	private PotionApi potionApi;

	void Awake() {
		slot = GetComponent<PotionSlot>();
		potionApi = PotionApi.current;
	}

	public void OnPointerClick(PointerEventData e) {
		if(potionApi.IsPotion(slot.slotIndex)) {
			potionApi.potionBelt[slot.slotIndex].OnClick();
			// OnClick may have spent the last use and set the belt entry to null, in which case
			// the refresh shows an empty slot.
			slot.RefreshImg();
		}
	}
}
}
