/*
 * Lists shop categories: buy, sell and buyback.
 */
using UnityEngine;

namespace Menu {
    public enum ShopCategory { 
		Buy, 
		Sell,
		Buyback
	}
}
