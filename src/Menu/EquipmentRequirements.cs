/*
 * Shows the materials an upgrade needs. It hides all three material panels, then shows one per
 * required material with the owned count from the inventory and the required count, colored by
 * whether there is enough.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Menu
{
	
	public class EquipmentRequirements : MonoBehaviour
	{
		[SerializeField] RectTransform seraphShard;
		[SerializeField] RectTransform seraphCrystal;
		[SerializeField] RectTransform seraphSlab;

		InventoryInterface inv;
		
		[SerializeField] Color colorValid;
		[SerializeField] Color colorInvalid;

		void Awake()
		{
			inv = InventoryInterface.current;
		}

		public void ShowRequirements(List<Equipment.UpgradeMaterial> materials)
		{
			HideAll();
			foreach(var item in materials)
			{
				// If a material is listed twice, the later entry overwrites its panel.
				ShowMaterial(item.material, item.count);
			}
		}

		void HideAll()
		{
			seraphShard.gameObject.SetActive(false);
			seraphCrystal.gameObject.SetActive(false);
			seraphSlab.gameObject.SetActive(false);
		}

		void ShowMaterial(Equipment.CraftingItem type, int cost)
		{
			// Any other CraftingItem value shows no panel.
			switch(type)
			{
				case Equipment.CraftingItem.SeraphShard:
					seraphShard.gameObject.SetActive(true);
					SetText(seraphShard, inv.GetItem("SERAPH_SHARD").quantity, cost);
					break;
				case Equipment.CraftingItem.SeraphCrystal:
					seraphCrystal.gameObject.SetActive(true);
					SetText(seraphCrystal, inv.GetItem("SERAPH_CRYSTAL").quantity, cost);
					break;
				case Equipment.CraftingItem.SeraphSlab:
					seraphSlab.gameObject.SetActive(true);
					SetText(seraphSlab, inv.GetItem("SERAPH_SLAB").quantity, cost);
					break;
			}
		}

		void SetText(RectTransform t, int quantity, int cost)
		{
			// Each panel must have children at Count/Total and Count/Required.
			t.Find("Count/Total").GetComponent<Text>().text = quantity.ToString();
			t.Find("Count/Required").GetComponent<Text>().text = cost.ToString();

			foreach(Text text in t.GetComponentsInChildren<Text>())
			{
				// Colors every Text under the panel, labels included. Example: owned 3 of 5 gives
				// colorInvalid; 5 of 5 gives colorValid.
				text.color = quantity >= cost ? colorValid : colorInvalid;
			}
		}
	}
}
