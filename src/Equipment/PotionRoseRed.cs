/*
 * Healing potion. Its heal strength comes from a curve over the alchemy level. A click grants exp,
 * attaches a heal effect to the Player-tagged object and spends one use.
 */
using UnityEngine;

namespace Equipment {
public class PotionRoseRed : Potion {
	[SerializeField] private AnimationCurve healPercentCurve;
	[SerializeField] private GameObject effectPrefab;
	
	public override string GetEffectText(int skillLv) {
		return "Heals " + GetHealPercent(skillLv) + "% of max health per use.";
	}
	
	private int GetHealPercent(int skillLv) {
		return (int)healPercentCurve.Evaluate(skillLv);
	}
	
	public override void OnClick() {
		UseExp();
		GameObject effect = (GameObject)Instantiate(effectPrefab);
		effect.transform.parent = GameObject.FindGameObjectWithTag("Player").transform;
		// The curve gives a percent, which becomes a fraction here; for example, 25 becomes 0.25.
		effect.SendMessage("Setup", GetHealPercent(lv) * 0.01f);
		Use();
	}
}
}
