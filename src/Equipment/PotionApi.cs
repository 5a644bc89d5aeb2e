/*
 * Singleton that owns the potion belt, a list of Potion references in which null marks an empty
 * slot. It also holds the prefabs loaded from Resources "Inventory/Potions", keyed by name, the
 * ingredient totals and the UI slots registered with it. Awake sets current, and other components
 * read PotionApi.current in their own Awake, so this Awake has to run first. Potions are
 * instantiated under a "Potions" child object and destroyed when replaced or removed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Equipment {
public class PotionApi : MonoBehaviour {
	public static PotionApi current;
	public List<Potion> potionBelt;
	
	private InventoryInterface inv;

	private Dictionary<string, GameObject> potionPrefab = new Dictionary<string, GameObject>();
	private Transform potionInstances;
	/// <summary>
	/// Holds the prefabs' own Potion components, not live instances, so prefab data such as
	/// requirements can be read without spawning anything.
	/// </summary>
	public Dictionary<string, Potion> potionRef = new Dictionary<string, Potion>();
	
	public Dictionary<IngredientType, int> ingredientCount = new Dictionary<IngredientType, int>();
	
	public List<PotionSlot> availableSlots = new List<PotionSlot>();
	
	void Awake() {
		current = this;		
		inv = GetComponent<InventoryInterface>();

		GameObject prefab = (GameObject)Resources.Load("EmptyGameObject", typeof(GameObject));
		GameObject instance =  (GameObject)Instantiate(prefab);
		instance.name = "Potions";
		instance.transform.SetParent(transform);
		potionInstances = instance.transform;
		
		GameObject[] potions = Resources.LoadAll<GameObject>("Inventory/Potions");
		foreach(GameObject pot in potions) {
			potionPrefab[pot.name] = pot;
			potionRef[pot.name] = pot.GetComponent<Potion>();
		}
	}

	public void AddPotion(int slotIndex, string prefabName) {
		if(slotIndex >= potionBelt.Count) {
			Debug.LogError("Cannot add a potion to a slot that doesn't exist: " + slotIndex);
		}
		
		if(!potionPrefab.ContainsKey(prefabName)) {
			Debug.LogError("Potion prefab entry doesn't exist: " + prefabName);
		}
		
		//Kill the existing potion if any
		if(potionBelt[slotIndex] != null) {
			Destroy(potionBelt[slotIndex].gameObject);
		}
		
		GameObject instance = (GameObject)Instantiate(potionPrefab[prefabName]);
		instance.transform.SetParent(potionInstances);
		// Instantiate runs the new potion's Awake right away, which is when alchemy experience is
		// granted.
		potionBelt[slotIndex] = instance.GetComponent<Potion>();
	}
	
	public void RemovePotion(int slotIndex) {
		Destroy(potionBelt[slotIndex].gameObject);
		potionBelt[slotIndex] = null;
	}
	
	/// <summary>
	/// Matches by reference and removes only the first slot holding this potion; if there is no
	/// match, nothing happens.
	/// </summary>
	public void RemovePotion(Potion pot) {
		for(int i = 0, l = potionBelt.Count; i < l; i++) {
			if(potionBelt[i] == pot) {
				RemovePotion(i);
				break;
			}
		}
	}
	
	public void AddSlot() {
		potionBelt.Add(null);
		foreach(PotionSlot slot in availableSlots) {
			// Turns on each slot whose index now fits the belt. For example, with a belt count of
			// 3, slots 0 to 2 are active.
			slot.gameObject.SetActive(slot.slotIndex < potionBelt.Count);
		}
	}

	public void UpdateIngredientCount() {
		// Totals are rebuilt from zero each call; seeding the three types means lookups for them
		// never throw, even with no ingredients held.
		ingredientCount = new Dictionary<IngredientType, int>();
		ingredientCount.Add(IngredientType.Health, 0);
		ingredientCount.Add(IngredientType.Magic, 0);
		ingredientCount.Add(IngredientType.Poison, 0);
		List<InventoryItem> ingredients = inv.GetByCategory("INGREDIENTS");
		foreach(InventoryItem ingredient in ingredients) {
			// The stored type name has its first letter capitalized, so "health" becomes "Health",
			// before Enum.Parse, which throws on a name the enum lacks.
			IngredientType type = (IngredientType)System.Enum.Parse(typeof(IngredientType), UppercaseFirst(ingredient.details._ingredienttype));
			ingredientCount[type] += ingredient.quantity;
		}
	}
	
	string UppercaseFirst(string s) {
        // Remove(1) keeps only the first character. An empty string makes Remove throw
        // ArgumentOutOfRangeException.
        return s.Remove(1).ToUpper() + s.Substring(1);
    }
	
	public bool IsPotion(int slotIndex) {
		// An index past the end of the belt counts as an empty slot.
		if(slotIndex >= potionBelt.Count) {
			return false;
		}
		
		return (potionBelt[slotIndex] != null);
	}
}
}
