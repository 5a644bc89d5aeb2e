using UnityEngine;

namespace Equipment {
/// <summary>
/// Poison potion that adds bonus damage to hits, with the amount taken from a curve over the
/// alchemy level.
/// </summary>
public class PotionSpidersVenom : Potion {
	[SerializeField] private AnimationCurve poisonDamageCurve;
	
	public override string GetEffectText(int skillLv) {
		return "Deals " + GetDamage(skillLv) + " bonus damage per hit. Consumes one use per hit.";
	}
	
	private int GetDamage(int skillLv) {
		return (int)poisonDamageCurve.Evaluate(skillLv);
	}
	
	/// <summary>
	/// Each hit spends a use and grants exp; the damage is still returned on the hit that spends
	/// the last use.
	/// </summary>
	public override int OnHit() {
		UseExp();
		Use();
		return GetDamage(lv);
	}
}
}
