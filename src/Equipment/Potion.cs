/*
 * Manages one crafted potion on the belt. On Awake it reads its description from the inventory,
 * records the current alchemy level, grants alchemy experience and works out its number of uses
 * from a curve. The ingredient checks read PotionApi.current.ingredientCount, so
 * PotionApi.UpdateIngredientCount must fill that dictionary first, or the lookups throw
 * KeyNotFoundException. Subclasses override GetEffectText, OnClick and OnHit, and use UseExp and
 * Use to spend charges. When the last use is spent, PotionApi takes the potion off the belt.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Equipment {
[System.Serializable]
public class PotionIngredient {
	public IngredientType type;
	/// <summary>
	/// Filled in by GetRequirements from the shared ingredient totals, so it is only current right
	/// after that call.
	/// </summary>
	[HideInInspector] public int available;
	public int quantity = 1;
}

[System.Serializable]
public class PotionFill {
	public Sprite full;
	public Sprite fill80;
	public Sprite fill60;
	public Sprite fill40;
	public Sprite fill20;
}

public class Potion : MonoBehaviour {
	[HideInInspector] public string desc;
	[HideInInspector] public int uses;
	[HideInInspector] public int useCount;
	[HideInInspector] public int lv;
	public string inventoryId;
	public Sprite backgroundImage;
	public PotionFill fillImage;
	public string displayName;

	[SerializeField] private List<PotionIngredient> requirements;
	[SerializeField] private AnimationCurve usesCurve;

	private InventoryInterface inv;
	private PotionApi potionApi;
	
	private int exp;
	
	void Awake () {
		inv = GameObjectExt.FindClone("_Shared/InventoryApi").GetComponent<InventoryInterface>();
		potionApi = PotionApi.current;
		
		desc = inv.GetItem(inventoryId).details._description;
		lv = Skill.ExperienceApi.current.alchemyLv;
		// This runs on every instantiation, so each potion placed on the belt grants experience
		// based on its total ingredient quantity.
		Skill.ExperienceApi.current.AddAlchemyExp(GetIngredientCount());
		// The level is read once here, so later level gains do not change this potion's uses,
		// effect strength or exp.
		uses = GetUses(lv);
	}

	public Sprite GetFillImage() {
		// The share already used is turned into the share remaining. For example, with uses 4 and
		// useCount 1, remaining is 0.75, which picks fill80.
		float modRemaining = (((float)useCount)/((float)uses));
		modRemaining = 1.0f - modRemaining;
		if(modRemaining > 0.8f) {
			return fillImage.full;
		} else if(modRemaining > 0.6f) {
			return fillImage.fill80;
		} else if(modRemaining > 0.4f) {
			return fillImage.fill60;
		} else if(modRemaining > 0.2f) {
			return fillImage.fill40;
		} else {
			return fillImage.fill20;
		}
	}
	
	private int GetIngredientCount() {
		int number = 0;
		foreach(PotionIngredient req in requirements) {
			number += req.quantity;
		}
		return number;
	}
	
	public List<PotionIngredient> GetRequirements() {
		foreach(PotionIngredient req in requirements) {
			// This writes into the stored requirement objects and returns the same list, so
			// callers see and share these instances.
			req.available = PotionApi.current.ingredientCount[req.type];
		}
		return requirements;
	}

	public bool IsBuyable() {
		foreach(PotionIngredient req in requirements) {
			int available = PotionApi.current.ingredientCount[req.type];
			// A shortfall in any one ingredient makes the whole potion unbuyable.
			if(available < req.quantity) {
				return false;
			}
		}
		
		return true;
	}
	
	public void SubtractMaterials() {
		foreach(PotionIngredient req in requirements) {
			// This goes through the static InventoryInterface.current rather than the inv
			// reference found in Awake, and removes each requirement's full quantity.
			InventoryInterface.current.RemoveIngredient(req.type, req.quantity);
		}
	}
	
	//Methods to be overridden
	public virtual int GetUses(int skillLv) {
		// The cast truncates the curve value toward zero, so 3.9 becomes 3 uses.
		return (int)usesCurve.Evaluate(skillLv);
	}
	
	public virtual string GetEffectText(int skillLv) {
		return "Replace with sub-class";
	}

	public string GetEffectText() {
		return GetEffectText(lv);
	}
	
	public virtual void OnClick() {
	}
	
	//Helper methods
	public void UseExp() {
		// Each call passes 1/uses, so using up every charge adds fractions that total one.
		Skill.ExperienceApi.current.AddAlchemyExp(lv, 1f / uses);
	}
	
	public bool Use() {
		// Returns false once this use exhausts the potion; the potion is then removed from the
		// belt and destroyed. Returns true while uses remain.
		useCount++;
		if(useCount >= uses) {
			potionApi.RemovePotion(this);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Base potions add no bonus damage on hit.
	/// </summary>
	public virtual int OnHit() {
		return 0;
	}
}
}
