/*
 * Lists nine equipment stat types, including regeneration rates and death cost.
 */
using UnityEngine;

namespace Equipment {
	public enum StatType { attack, critical, health, healthRegen, defense, abilityPower, magic, magicRegen, deathCost }
}
