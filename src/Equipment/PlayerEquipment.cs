/*
 * Keeps the player's equipment as cloned prefabs under one container object and tracks which
 * clones sit in the weapon's two slots and the scarf's four slots, then rebuilds the player's
 * current stats from them. Awake loads every equipment prefab by name and creates the containers;
 * AddInstance clones a prefab and returns the clone's unique name, which every other method then
 * uses as the id for lookups and for the inventory. SetSlot swaps an instance into a slot, tells
 * the old and new objects to remove and add their effects, and then calls UpdateStats. UpdateStats
 * adds the base stats and the stats of each filled slot, applies equipment effects, and then
 * applies skill bonuses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Skill;
using System.Reflection;

namespace Equipment
{
	public class PlayerEquipment : MonoBehaviour
	{
	
		/// <summary>
		/// Set in Awake, so the last PlayerEquipment to wake is the one other code reaches through
		/// this field.
		/// </summary>
		public static PlayerEquipment current;  //global reference to standard PlayerEquipment instance
		public Weapon weapon;
		public Scarf scarf;
		
		//the instance of equipment item we are equipping
		[HideInInspector]
		public string lastInstanceId;
		
		/// <summary>
		/// Holds both the base stats that UpdateStats starts from and the current stats it writes
		/// back.
		/// </summary>
		private StatsPlayer playerStats;
		private InventoryInterface inv;
		
		private GameObject effectList;
		private ExperienceApi exp;
		private GameObject equipInstances;
		/// <summary>
		/// Keyed by prefab asset name, which is the id AddInstance expects; if two prefabs share a
		/// name, the one loaded later replaces the earlier one.
		/// </summary>
		private Dictionary<string, GameObject> equipPrefabs = new Dictionary<string, GameObject>();
		
		void Awake ()
		{
			current = this;
			// Needs an object tagged Player that has a StatsPlayer component when this wakes.
			playerStats = GameObject.FindGameObjectWithTag("Player").GetComponent<StatsPlayer>();
			exp = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<ExperienceApi>();
			inv = GetComponent<InventoryInterface>();
			
			//containers for various equipment types
			var emptyGo = (GameObject)Resources.Load("EmptyGameObject", typeof(GameObject));
			
			var equips = Resources.LoadAll<GameObject>("Inventory/Equipment").ToList<GameObject>();
			foreach(var e in equips) {
				equipPrefabs[e.name] = e;
			}
			
			// Each clone made by AddInstance becomes a direct child of this object, so IsInstance,
			// GetInstance and GetBySlot can find instances by name among its children.
			equipInstances = (GameObject)Instantiate(emptyGo);
			equipInstances.name = "EquipInstances";
			equipInstances.transform.parent = transform;
			
			effectList = (GameObject)Instantiate(emptyGo);
			effectList.name = "Effects";
			effectList.transform.parent = transform;
		}
		
		/// <summary>
		/// Returns 0 when the instance has no EquipmentDetails component, and its upgrade level
		/// otherwise.
		/// </summary>
		public int GetInstanceLv(string id)
		{
			var inst = GetInstance(id).GetComponent<EquipmentDetails>();
			if(inst == null) {
				return 0;
			}
			return inst.upgradeLv;
		}
		
		//create an instance of the specified equipment for the user to equip
		public string AddInstance(string id)
		{
			// Returns null for an unknown prefab name, so callers must check the result before
			// using it as an id.
			if(!equipPrefabs.ContainsKey(id)) {
				Debug.LogError("Attempting to create non existent equipment item " + id + ". Please verify it exists as a prefab in Assets/Resources/Inventory/Equipment/");
				return null;
			}
		
			string uniqueId = Guid.NewGuid().ToString();
			
			var instance = (GameObject)Instantiate(equipPrefabs[id]);
			// A prefab named Sword clones as "Sword(Clone)" and is renamed to "Sword_" plus the
			// GUID, so two clones of one prefab never share a name.
			instance.name = instance.name.Replace("(Clone)", string.Empty) + "_" + uniqueId;
			
			// The same GUID is copied onto whichever of the two detail components the prefab
			// carries, tying the component back to its object name.
			EquipmentDetails det = instance.GetComponent<EquipmentDetails>();
			if(det != null) {
				det.uniqueId = uniqueId;
			}
			
			EquipmentComponents comp = instance.GetComponent<EquipmentComponents>();
			if(comp != null) {
				comp.uniqueId = uniqueId;
			}
			instance.transform.parent = equipInstances.transform;
			// Kept so callers can read the id of the clone they just made without holding on to
			// the return value.
			lastInstanceId = instance.name;
			return instance.name;
		}
		
		//get an instance of the specified equipment
		public GameObject GetInstance(string id)
		{
			// The id is the full instance name; Transform.Find with a plain name searches only the
			// container's direct children.
			if(!IsInstance(id)) {
				Debug.LogError("Requested instance " + id + " does not exist.");
			}
			return equipInstances.transform.Find(id).gameObject;
		}
		
		/// <summary>
		/// Reads the inventory id from EquipmentDetails first, falls back to EquipmentComponents,
		/// and returns null when neither is present.
		/// </summary>
		public string GetInstanceInventoryId(string id) {
			GameObject go = GetInstance(id);
			EquipmentDetails det = go.GetComponent<EquipmentDetails>();
			
			if(det != null) {
				return det.inventoryId;
			}
		
			EquipmentComponents comp = go.GetComponent<EquipmentComponents>();
			
			if(comp != null) {
				return comp.inventoryId;
			}
			
			return null;
		}
		
		//actually destroy an instance. needs to take the item off the player first
		public void RemoveInstance(string id)
		{
			// An instance still in a slot is kept; it has to be unequipped before it can be
			// destroyed.
			if(IsEquipped(id)) {
				Debug.LogError(id + " cannot be removed because it is currently equipped. You should not be able to call this command in this manner.");
				return;
			}
			// Unity's Destroy takes effect at the end of the frame, so IsInstance can still find
			// this id until then.
			Destroy(GetInstance(id));
		}
		
		public bool IsInstance(string id)
		{
			return equipInstances.transform.Find(id) != null;
		}
		
		// calculate player equipment related stat changes
		public void UpdateStats()
		{
			// Order matters: slot stats are summed first, effects then modify that total, skill
			// additions come next, and skill multipliers go last so that they scale everything
			// before them.
			Stats defaultStats = playerStats.defaultStats;
			List<EquipmentEffect> effectsForApply = new List<EquipmentEffect>();
			if(weapon.weaponCollection != null) {
				defaultStats += weapon.weaponCollection.GetStats();
				
				// Effects are gathered only from slots whose effect list is non-empty, and they
				// are applied in slot order: weapon, rune, material, then tassels A, B and C.
				if(weapon.weaponCollection.effectList.Count() > 0) {
					effectsForApply.AddRange(weapon.weaponCollection.GetEffects());
				}
			}
			if(weapon.rune != null) {
				defaultStats += weapon.rune.GetStats();
				
				if(weapon.rune.effectList.Count() > 0) {
					effectsForApply.AddRange(weapon.rune.GetEffects());
				}
			}
			if(scarf.material != null) {
				defaultStats += scarf.material.GetStats();
				
				if(scarf.material.effectList.Count() > 0) {
					effectsForApply.AddRange(scarf.material.GetEffects());
				}
			}
			if(scarf.tassleSlotA != null) {
				defaultStats += scarf.tassleSlotA.GetStats();
				
				if(scarf.tassleSlotA.effectList.Count() > 0) {
					effectsForApply.AddRange(scarf.tassleSlotA.GetEffects());
				}
			}
			if(scarf.tassleSlotB != null) {
				defaultStats += scarf.tassleSlotB.GetStats();
				
				if(scarf.tassleSlotB.effectList.Count() > 0) {
					effectsForApply.AddRange(scarf.tassleSlotB.GetEffects());
				}
			}
			
			if(scarf.tassleSlotC != null) {
				defaultStats += scarf.tassleSlotC.GetStats();
				
				if(scarf.tassleSlotC.effectList.Count() > 0) {
					effectsForApply.AddRange(scarf.tassleSlotC.GetEffects());
				}
			}
			
			foreach(EquipmentEffect effect in effectsForApply) {
				defaultStats = effect.ModifyStats(defaultStats);
			}
			
			//get our skills
			var experienceSkills = exp.GetAllSkills();
			
			foreach(SkillData skill in experienceSkills) {
				defaultStats += skill.addStats;
			}
			
			// A multiplier of 0 marks a skill with no multiplying part; it is skipped rather than
			// zeroing a stat.
			foreach(SkillData skill in experienceSkills) {
				if(skill.multiplyValue == 0) {
					continue;
				}
				
				// The skill's multiplyStat is turned to its name and looked up as a public field
				// on the stats object, so each value it can take needs a field with exactly that
				// name.
				FieldInfo field = defaultStats.GetType().GetField(skill.multiplyStat.ToString());
		
				//if it is an int, we need to cast first
				Type fieldType = field.FieldType;
				
				float currentStatValue;
				// Integer stats are scaled as floats and rounded up, so 7 times 1.5 gives 10.5,
				// which is stored as 11.
				if(fieldType == typeof(int)) {
					int currentStatValueInt = (int)field.GetValue(defaultStats);
					currentStatValue = currentStatValueInt * skill.multiplyValue;
				} else {
					currentStatValue = (float)field.GetValue(defaultStats) * skill.multiplyValue;
				}
				
				//if it is an int, we need to cast back
				if(fieldType == typeof(int)) {
					field.SetValue(defaultStats, Mathf.CeilToInt(currentStatValue));
				} else {
					field.SetValue(defaultStats, currentStatValue);
				}
			}
			
			// Health and magic are clamped only after the new maximum is stored; for example, 120
			// health with a new maximum of 100 drops to 100.
			playerStats.currentStats = defaultStats;
			
			//alter the current player health if it exceeds what we can have
			if(playerStats.health > defaultStats.health) {
				playerStats.health = defaultStats.health;
			}
			
			//same for magic
			if(playerStats.magic > defaultStats.magic) {
				playerStats.magic = defaultStats.magic;
			}
		}
		
		/// <summary>
		/// GetComponentsInChildren also checks the container itself and, by default, skips inactive
		/// objects.
		/// </summary>
		public List<EquipmentDetails> GetAll()
		{
			return equipInstances.GetComponentsInChildren<EquipmentDetails>().ToList();
		}
		
		public List<InventoryItem> GetAllAsItems()
		{
			List<InventoryItem> items = new List<InventoryItem>();
			
			foreach(var e in GetAll()) {
				// The component's name is its GameObject's name, which is the instance id the
				// inventory is keyed by.
				items.Add(inv.GetItem(e.name));
			}
			
			return items;
		}
		
		/// <summary>
		/// Gathers the same slots in the same order as UpdateStats, but without the non-empty check
		/// on each slot's effect list.
		/// </summary>
		public List<EquipmentEffect> GetAllEffects()
		{
			List<EquipmentEffect> effectsForApply = new List<EquipmentEffect>();
			
			if(weapon.weaponCollection != null) {
				effectsForApply.AddRange(weapon.weaponCollection.GetEffects());
			}
			if(weapon.rune != null) {
				effectsForApply.AddRange(weapon.rune.GetEffects());
			}
			if(scarf.material != null) {
				effectsForApply.AddRange(scarf.material.GetEffects());
			}
			if(scarf.tassleSlotA != null) {
				effectsForApply.AddRange(scarf.tassleSlotA.GetEffects());
			}
			if(scarf.tassleSlotB != null) {
				effectsForApply.AddRange(scarf.tassleSlotB.GetEffects());
			}
			if(scarf.tassleSlotC != null) {
				effectsForApply.AddRange(scarf.tassleSlotC.GetEffects());
			}
			return effectsForApply;
		}
		
		/// <summary>
		/// Returns null for an empty slot; otherwise the equipped object's name is used as its
		/// inventory id.
		/// </summary>
		public InventoryItem GetSlot(Slot slot)
		{			
			string itemId = string.Empty;
		
			switch(slot)
			{
				case Slot.Weapon:
				if(weapon.weaponCollection == null) {
					return null;
				}
				itemId = weapon.weaponCollection.name;
				break;
				
				case Slot.Rune:
				if(weapon.rune == null) {
					return null;
				}
				itemId = weapon.rune.name;
				break;
				
				case Slot.Material:
				if(scarf.material == null) {
					return null;
				}
				itemId = scarf.material.name;
				break;
				
				case Slot.TassleA:
				if(scarf.tassleSlotA == null) {
					return null;
				}
				itemId = scarf.tassleSlotA.name;
				break;
				
				case Slot.TassleB:
				if(scarf.tassleSlotB == null) {
					return null;
				}
				itemId = scarf.tassleSlotB.name;
				break;
				
				case Slot.TassleC:
				if(scarf.tassleSlotC == null) {
					return null;
				}
				itemId = scarf.tassleSlotC.name;
				break;
			}
			return inv.GetItem(itemId);
		}
		
		/// <summary>
		/// Only direct children of the container are checked, and only those with EquipmentDetails
		/// of the given category.
		/// </summary>
		public List<InventoryItem> GetBySlot(Category cat)
		{
			List<InventoryItem> items = new List<InventoryItem>();
			foreach(Transform c in equipInstances.transform) {
				EquipmentDetails det = c.GetComponent<EquipmentDetails>();
				if(det != null && det.category == cat) {
					items.Add(inv.GetItem(c.name));
				}
			}
			return items;
		}
		
		/// <summary>
		/// The old occupant of the slot gets RemoveEffects before it is replaced and the new
		/// instance gets AddEffects afterwards, so both objects must define those methods; stats
		/// are then rebuilt.
		/// </summary>
		public void SetSlot(Slot slot, string item)
		{			
			GameObject instance = GetInstance(item);

			switch(slot)
			{
				case Slot.Weapon:
					if(weapon.weaponCollection != null) {
						weapon.weaponCollection.SendMessage("RemoveEffects");
					}
					weapon.weaponCollection = instance.GetComponent<EquipmentDetails>();
					instance.SendMessage("AddEffects");
				break;
				
				case Slot.Rune:
					if(weapon.rune != null) {
						weapon.rune.SendMessage("RemoveEffects");
					}
					weapon.rune = instance.GetComponent<EquipmentDetails>();
					instance.SendMessage("AddEffects");
				break;
				
				case Slot.Material:if(scarf.material != null) {
					scarf.material.SendMessage("RemoveEffects");
				}
				scarf.material = instance.GetComponent<EquipmentDetails>();
					instance.SendMessage("AddEffects");
				break;
				
				case Slot.TassleA:
					if(scarf.tassleSlotA != null) {
						scarf.tassleSlotA.SendMessage("RemoveEffects");
					}
					scarf.tassleSlotA = instance.GetComponent<EquipmentDetails>();
					instance.SendMessage("AddEffects");
				break;
				
				case Slot.TassleB:
					if(scarf.tassleSlotB != null) {
						scarf.tassleSlotB.SendMessage("RemoveEffects");
					}
				scarf.tassleSlotB = instance.GetComponent<EquipmentDetails>();
					instance.SendMessage("AddEffects");
				break;
				
				case Slot.TassleC:
					if(scarf.tassleSlotC != null) {
						scarf.tassleSlotC.SendMessage("RemoveEffects");
					}
					scarf.tassleSlotC = instance.GetComponent<EquipmentDetails>();
					instance.SendMessage("AddEffects");
				break;
			}
			
			UpdateStats();
		}
		
		/// <summary>
		/// Material slots map to Armor, and all three tassel slots map to Tassle; Tassle is also
		/// the starting value returned if no branch matches.
		/// </summary>
		public static Category GetCategoryBySlot(Slot slot)
		{
			Category cat = Category.Tassle;
			
			if(slot == Slot.TassleA || slot == Slot.TassleB || slot == Slot.TassleC) {
				cat = Category.Tassle;
			} else if(slot == Slot.Material) {
				cat = Category.Armor;
			} else if(slot == Slot.Rune) {
				cat = Category.Rune;
			} else if(slot == Slot.Weapon) {
				cat = Category.Weapon;
			}
			return cat;
		}
		
		/// <summary>
		/// Compares by reference with one slot, so passing null for an empty slot returns true.
		/// </summary>
		public bool IsEquipped(Slot slot, EquipmentDetails item)
		{
			bool isSlot = false;
			switch(slot)
			{
				case Slot.TassleA:
				isSlot = scarf.tassleSlotA == item;
				break;
				
				case Slot.TassleB:
				isSlot = scarf.tassleSlotB == item;
				break;
				
				case Slot.TassleC:
				isSlot = scarf.tassleSlotC == item;
				break;
				
				case Slot.Material:
				isSlot = scarf.material == item;
				break;
				
				case Slot.Weapon:
				isSlot = weapon.weaponCollection == item;
				break;
				
				case Slot.Rune:
				isSlot = weapon.rune == item;
				break;
			}
			
			return isSlot;
		}
		
		/// <summary>
		/// For tassels, any of the three tassel slots counts as a match.
		/// </summary>
		public bool IsEquipped(Category cat, EquipmentDetails item)
		{
			bool isSlot = false;
			
			switch(cat)
			{
				case Category.Tassle:
				if(scarf.tassleSlotA == item) {
					isSlot = true;
				}
				if(scarf.tassleSlotB == item) {
					isSlot = true;
				}
				if(scarf.tassleSlotC == item) {
					isSlot = true;
				}
				break;
				
				case Category.Armor:
				isSlot = scarf.material == item;
				break;
				
				case Category.Weapon:
				isSlot = weapon.weaponCollection == item;
				break;
				
				case Category.Rune:
				isSlot = weapon.rune == item;
				break;
			}
			
			return isSlot;
		}
		
		/// <summary>
		/// Returns false when the inventory holds none of the item or its Category data is not
		/// EQUIPMENT; otherwise the instance's own category picks which slots to compare.
		/// </summary>
		public bool IsEquipped(string itemId)
		{
			var item = inv.GetItem(itemId);
			
			if(item.quantity == 0 || item.details.GetStringData("Category") != "EQUIPMENT") {
				return false;
			}
			
			EquipmentDetails instance = GetInstance(itemId).GetComponent<EquipmentDetails>();
			
			if(instance == null) {
				return false;
			}
			
			if(IsEquipped(instance.category, instance)) {
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Unlike GetInstance, does not check first whether the id exists.
		/// </summary>
		public EquipmentDetails GetDetails(string id)
		{
			return equipInstances.transform.Find(id).GetComponent<EquipmentDetails>();
		}
	}
}
