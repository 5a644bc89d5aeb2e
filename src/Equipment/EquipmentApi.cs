/*
 * Serializable groupings of EquipmentDetails: a weapon's collection and rune, a scarf's material
 * and three tassle slots.
 */
using UnityEngine;

namespace Equipment
{
	[System.Serializable]
	public class Weapon
	{
		public EquipmentDetails weaponCollection;
		public EquipmentDetails rune;
	}

	[System.Serializable]
	public class Scarf
	{
		public EquipmentDetails material;

		public EquipmentDetails tassleSlotA;

		public EquipmentDetails tassleSlotB;

		public EquipmentDetails tassleSlotC;
	}


}
