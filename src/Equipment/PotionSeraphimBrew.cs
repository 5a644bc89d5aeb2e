using UnityEngine;

namespace Equipment {
/// <summary>
/// Potion that restores magic and heals together. Both amounts come from separate curves over the
/// alchemy level. A click spawns two effect objects under the Player-tagged object, each told its
/// share through a Setup message, and then spends one use.
/// </summary>
public class PotionSeraphimBrew : Potion {
	[SerializeField] private AnimationCurve healPercentCurve;
	[SerializeField] private AnimationCurve manaPercentCurve;
	[SerializeField] private GameObject healEffectPrefab;
	[SerializeField] private GameObject magicEffectPrefab;
	
	public override string GetEffectText(int skillLv) {
		// Both numbers are worked out for the level passed in, which the base class supplies as
		// the stored lv.
		return "Replenishes " + GetManaPercent(skillLv) + "% of max magic per use. In addition it Heals " + GetHealPercent(skillLv) + "% of total health.";
	}
	
	private int GetManaPercent(int skillLv) {
		return (int)manaPercentCurve.Evaluate(skillLv);
	}
	
	private int GetHealPercent(int skillLv) {
		return (int)healPercentCurve.Evaluate(skillLv);
	}
	
	public override void OnClick() {
		UseExp();
		// The heal and magic effects are separate objects, so each runs its own timer on the
		// player.
		GameObject healEffect = (GameObject)Instantiate(healEffectPrefab);
		healEffect.transform.parent = GameObject.FindGameObjectWithTag("Player").transform;
		healEffect.SendMessage("Setup", GetHealPercent(lv) * 0.01f);
		
		GameObject magicEffect = (GameObject)Instantiate(magicEffectPrefab);
		magicEffect.transform.parent = GameObject.FindGameObjectWithTag("Player").transform;
		// The mana percent becomes a fraction in the same way, for example 10 becomes 0.1.
		magicEffect.SendMessage("Setup", GetManaPercent(lv) * 0.01f);
		// Use comes after both effects are spawned; if it exhausts the potion, PotionApi removes
		// it from the belt.
		Use();
	}
}
}
