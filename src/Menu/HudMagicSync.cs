using UnityEngine;
using UnityEngine.UI;

namespace Menu {
/// <summary>
/// Magic bar that works like the health bar: width scales with max magic, and the value follows
/// current magic.
/// </summary>
public class HudMagicSync : MonoBehaviour {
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
		// With max magic 50 and widthPerUnit 3, the bar is 150 wide.
		size.x = player.currentStats.magic * widthPerUnit;
		rt.sizeDelta = size;
		slider.maxValue = player.currentStats.magic;
	}

	void Update () {
		// A change in max magic is spotted through the slider maximum, so the resize happens only
		// when needed.
		if(slider.maxValue != player.currentStats.magic) {
			SyncStats();
		}

		slider.value = player.magic;
	}
}
}
