/*
 * Inspector data listing the materials and counts that one equipment upgrade level needs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Equipment {
	[Serializable]
	public class UpgradeMaterial {
		public CraftingItem material;
		public int count = 1;
	}

	[Serializable]
	public class Upgrade {
		public List<UpgradeMaterial> upgradeRequirements;
	}
}
