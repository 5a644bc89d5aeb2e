/*
 * Slot kinds used as the category of each equipment item.
 */
using UnityEngine;

namespace Equipment {
	public enum Category {
		Weapon,
		Tassle,
		Rune,
		Armor,
		None,
		Head,
		Body,
		Accessory,
	}

}
