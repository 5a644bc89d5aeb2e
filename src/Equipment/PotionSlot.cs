/*
 * UI slot that shows the belt entry at slotIndex. It registers with PotionApi in Awake and hides
 * itself if its index lies beyond the belt; PotionApi.AddSlot later turns it back on. The image is
 * refreshed whenever the slot is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Equipment {
public class PotionSlot : MonoBehaviour {
	[Tooltip("Starts at 0, corresponds with potion slots")] public int slotIndex;
	
	[SerializeField] private Image imgOutput;
	
	/// <summary>
	/// Keeps the designed alpha so a slot made fully transparent while empty can be restored when
	/// it holds a potion.
	/// </summary>
	private float imgAlpha;
	private PotionApi potionApi;

	void Awake() {
		potionApi = PotionApi.current;
		potionApi.availableSlots.Add(this);
		imgAlpha = imgOutput.color.a;

		// Registration happens before deactivation so that AddSlot can still find and enable this
		// slot later.
		if(slotIndex >= potionApi.potionBelt.Count) {
			gameObject.SetActive(false);
			return;
		}
	}
	
	void OnEnable() {
		RefreshImg();
	}

	public void RefreshImg() {
		if(imgOutput == null) {
			return;
		}
		
		Color c = imgOutput.color;
		// An empty slot clears its sprite and becomes fully transparent.
		if(!potionApi.IsPotion(slotIndex)) {
			imgOutput.sprite = null;
			c.a = 0;
		} else {
			imgOutput.sprite = potionApi.potionBelt[slotIndex].GetFillImage();
			c.a = imgAlpha;
		}
		imgOutput.color = c;
	}

	void OnDestroy() {
		potionApi.availableSlots.Remove(this);
	}
}
}
