/*
 * Exposes AddItem, RemoveItem and IsItem to dialogue Lua, forwarding each to the inventory
 * captured in Awake. The methods are registered by name, so their names must stay as they are.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.LuaCustom {
	public class LuaInventory : MonoBehaviour {
		
		InventoryInterface inv;

		private void Awake() {
			inv = InventoryInterface.current;			
		}

		void Start () {
			Lua.RegisterFunction("AddItem", this, GetType().GetMethod("AddItem"));
			Lua.RegisterFunction("RemoveItem", this, GetType().GetMethod("RemoveItem"));
			Lua.RegisterFunction("IsItem", this, GetType().GetMethod("IsItem"));
		}
		
		/// <summary>
		/// Lua numbers arrive as floats, and the cast truncates toward zero, so 2.9 becomes 2.
		/// </summary>
		public void AddItem(string id, float quantity) { 
			inv.AddItem(id, (int)quantity, 0);
		}

		public void RemoveItem(string id, float quantity) {
			inv.RemoveItem(id, (int)quantity);
		}

		public bool IsItem(string id, float quantity) {
			return inv.IsItem(id, (int)quantity);
		}
	}
}
