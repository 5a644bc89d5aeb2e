/*
 * Shows the player's GOLD quantity in a sibling Text. It polls the shared InventoryInterface every
 * frame and rewrites the text only when the count changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldCounter : MonoBehaviour {
	Text text;
	InventoryInterface inv;

	private int count;
	private int prevCount = -1;
	
	private void Awake() {
		text = GetComponent<Text>();
		inv = GameObjectExt.FindClone("_Shared/InventoryApi").GetComponent<InventoryInterface>();
	}

	private void Start() {
		UpdateText();
	}

	void UpdateText() {
		count = inv.GetItem("GOLD").quantity;
		if (count != prevCount) {
			text.text = inv.GetItem("GOLD").quantity.ToString();
			prevCount = count;
		}
	}

	void Update () {
		UpdateText();
	}
}
