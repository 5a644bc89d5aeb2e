/*
 * Inspector entry for one shop item. Infinite overrides quantity, and key passes through to
 * gallery entries.
 */
using System;
using UnityEngine;

namespace Menu {
	[Serializable]
	public class ShopItem {
		public string itemId;
		[Tooltip("Unlimited quantity available of this item")]
		public bool infinite;
		[Range(1, 100)]
		public int quantity = 1;
		public int equipLv;
		public string key;
	}
}
