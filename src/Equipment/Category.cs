using UnityEngine;

namespace Equipment {
	/// <summary>
	/// None is the default value for a new or unset piece of equipment.
	/// </summary>
	public enum Category {
		None,
		Head,
		Weapon,
		Body,
		Accessory,
	}

}
