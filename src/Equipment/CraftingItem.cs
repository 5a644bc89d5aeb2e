/*
 * Lists the three crafting item kinds: shard, crystal and slab.
 */
using UnityEngine;

namespace Equipment {
	public enum CraftingItem {
		SeraphShard,
		SeraphCrystal,
		SeraphSlab
	}
}
