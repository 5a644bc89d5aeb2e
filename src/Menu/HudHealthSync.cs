using UnityEngine;
using UnityEngine.UI;

namespace Menu {
/// <summary>
/// Health bar whose width grows with max health and whose value follows current health. It resizes
/// whenever max health changes.
/// </summary>
public class HudHealthSync : MonoBehaviour {
	[SerializeField] private float widthPerUnit;

	private StatsPlayer player;
	private Slider slider;
	private RectTransform rt;
	
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<StatsPlayer>();
		slider = GetComponent<Slider>();
		rt = GetComponent<RectTransform>();
		SyncStats();
	}

	public void SyncStats() {
		Vector2 size = rt.rect.size;
		// Width is max health times widthPerUnit; for example, 100 × 2 gives 200.
		size.x = player.currentStats.health * widthPerUnit;
		rt.sizeDelta = size;
		slider.maxValue = player.currentStats.health;
	}

	void Update () {
		// Comparing the slider maximum against max health spots any change and triggers a resize
		// only then.
		if(slider.maxValue != player.currentStats.health) {
			SyncStats();
		}

		slider.value = player.health;
	}
}
}
