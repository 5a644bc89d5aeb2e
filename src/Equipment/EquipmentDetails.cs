/*
 * Describes one piece of equipment whose stats and effect values come from curves evaluated at
 * upgradeLv, with upgrades gated by material requirements that are checked and then removed
 * against the shared inventory. AddEffects spawns each effect as a child and sends it curve values
 * through Setup, UpdateEffects re-sends them after a level change, and RemoveEffects destroys the
 * children. Inventory calls need Awake to have run first, because inv is read from
 * InventoryInterface.current there.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Equipment {
	public class EquipmentDetails : MonoBehaviour {

		/// <summary>
		/// Shared highest level for all equipment; SetLv clamps to it, so SetLv(5) stores 3.
		/// </summary>
		public static int upgradeCap = 3;
		InventoryInterface inv;

		[Tooltip("Must match an inventory ID on the Google Sheet")]
		public string inventoryId;
		[HideInInspector]
		public string uniqueId;
		
		public int upgradeLv;
		public Category category;
		public List<Upgrade> upgradeCost;
		public StatsCurve statCurves;
		public List<AppliedEffect> effectList;

		void Awake () {
			inv = InventoryInterface.current;
		}

		public List<KeyDesc> GetEffectList () {
			List<KeyDesc> effectDesc = new List<KeyDesc>();
			foreach (AppliedEffect effect in effectList) {
				effectDesc.Add(new KeyDesc() {
					key = effect.effect.displayName,
					desc = effect.effect.GetDescription(effect.GetAttrAsFloats(upgradeLv)),
				});
			}
			return effectDesc;
		}

		public Stats GetStats () {
			return statCurves.GetStats (upgradeLv);
		}

		public Stats GetStats(int lv) {
			return statCurves.GetStats (lv);
		}
		
		/// <summary>
		/// Uses the configured cost list at index lv when it has one; otherwise falls back to a
		/// single material entry of the default kind with count 1, 2 or 3. With an empty list, lv 0
		/// gives count 1 and lv 5 gives count 3.
		/// </summary>
		public List<UpgradeMaterial> GetRequirements (int lv) {
			if (upgradeCost.Count > lv) {
				return this.upgradeCost[lv].upgradeRequirements;
			} else if (lv == 0) {
				return new List<UpgradeMaterial>() { new UpgradeMaterial() { count = 1 } };
			} else if (lv == 1) {
				return new List<UpgradeMaterial>() { new UpgradeMaterial() { count = 2 } };
			}
			return new List<UpgradeMaterial>() { new UpgradeMaterial() { count = 3 } };
		}

		public void SetLv (int lv) {
			upgradeLv = Mathf.Min (lv, upgradeCap);
		}

		public bool HasRequirements (int lv) {
			List<UpgradeMaterial> reqs = this.GetRequirements (lv);
			// Only the three seraph materials are checked; entries of any other kind pass without
			// an inventory lookup.
			foreach (UpgradeMaterial mat in reqs) {
				switch (mat.material) {
				case (CraftingItem.SeraphShard):
					if (inv.GetItem ("SERAPH_SHARD").quantity < mat.count)
						return false;
					break;
				case (CraftingItem.SeraphCrystal):
					if (inv.GetItem ("SERAPH_CRYSTAL").quantity < mat.count)
						return false;
					break;
				case (CraftingItem.SeraphSlab):
					if (inv.GetItem ("SERAPH_SLAB").quantity < mat.count)
						return false;
					break;
				}
			}
			return true;
		}

		public void RemoveRequirements(int lv) {
			List<UpgradeMaterial> reqs = this.GetRequirements (lv);
			foreach (UpgradeMaterial mat in reqs) {
				switch (mat.material) {
				case (CraftingItem.SeraphShard):
					inv.RemoveItem("SERAPH_SHARD", mat.count);
					break;
				case (CraftingItem.SeraphCrystal):
					inv.RemoveItem("SERAPH_CRYSTAL", mat.count);
					break;
				case (CraftingItem.SeraphSlab):
					inv.RemoveItem("SERAPH_SLAB", mat.count);
					break;
				}
			}
		}

		/// <summary>
		/// Each clone is parented under this item so RemoveEffects and GetEffects can find it, and
		/// it gets its attribute values through a Setup message.
		/// </summary>
		public void AddEffects () {
			foreach (AppliedEffect e in this.effectList) {
				GameObject effect = (GameObject) Instantiate(e.effect.gameObject);
				effect.transform.parent = transform;
				effect.SendMessage("Setup", e.GetAttrAsFloats(upgradeLv));
			}
		}

		public void UpdateEffects () {
			foreach (AppliedEffect e in this.effectList) {
				// Relies on Instantiate naming clones with a (Clone) suffix, so AddEffects must
				// have run first.
				Transform effectClone = this.transform.Find(e.effect.name + "(Clone)");
				effectClone.SendMessage("Setup", e.GetAttrAsFloats(upgradeLv));
			}
		}

		public void RemoveEffects () {
			EquipmentEffect[] effects = this.transform.GetComponentsInChildren<EquipmentEffect> ();
			foreach (EquipmentEffect e in effects) {
				Destroy(e.gameObject);
				// Destroy takes effect at the end of the frame; deactivating hides the effect
				// right away.
				e.gameObject.SetActive (false);
			}
		}

		public List<EquipmentEffect> GetEffects () {
			return this.transform.GetComponentsInChildren<EquipmentEffect>().ToList<EquipmentEffect> ();
		}
	}
}
