/*
 * Lists equipment slots: weapon, material, three tassle slots and rune.
 */
using UnityEngine;

namespace Equipment {
	public enum Slot { Weapon, Material, TassleA, TassleB, TassleC, Rune	}
}
