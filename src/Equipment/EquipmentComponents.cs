using System.Collections.Generic;
using UnityEngine;

namespace Equipment {
	public class EquipmentComponents : MonoBehaviour {
		public string inventoryId;
		//Reference ID to find similar item in inventory with special properties (ie. upgrade level)
		[HideInInspector]
		public string uniqueId;
		public List<EquipmentDetails> components;
	}
}
