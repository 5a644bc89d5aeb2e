/*
 * Serializable menu stat list matching the equipment stat types except that it has no death cost.
 */
namespace Menu {
	[System.Serializable]
	enum StatType { attack, critical, health, healthRegen, defense, abilityPower, magic, magicRegen }
}
