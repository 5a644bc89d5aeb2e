using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Equipment;

namespace Menu {
/// <summary>
/// Fills a hover panel with the name, effect text and charges of the potion in this slot, and hides
/// the panel when the pointer leaves.
/// </summary>
public class PotionSlotHoverDetails : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	[SerializeField] private GameObject textContainer;
	[SerializeField] private Text titleTarget;
	[SerializeField] private Text remainingTarget;
	[SerializeField] private Text totalTarget;
	[SerializeField] private Text effectTarget;
	
	private PotionSlot slot;
	private PotionApi potionApi;
	
	void Awake() {
		slot = GetComponent<PotionSlot>();
		potionApi = PotionApi.current;
	}
	
	public void OnPointerEnter(PointerEventData e) {
		// Over an empty slot the panel is left as it is.
		if(!potionApi.IsPotion(slot.slotIndex)) {
			return;
		}
		
		Potion pot = potionApi.potionBelt[slot.slotIndex];
		titleTarget.text = pot.displayName;
		effectTarget.text = pot.GetEffectText();
		// Remaining is uses minus useCount; 5 uses with 2 spent shows 3.
		remainingTarget.text = (pot.uses - pot.useCount).ToString();
		totalTarget.text = pot.uses.ToString();
		ToggleText(true);
	}

	public void OnPointerExit(PointerEventData e) {
		// The panel is hidden on exit whether or not a potion was shown.
		ToggleText(false);
	}

	private void ToggleText(bool visible) {
		textContainer.SetActive(visible);
	}
}
}
