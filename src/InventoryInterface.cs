/*
 * Keeps the player's inventory as a map from item ids, or from equipment instance ids, to
 * quantities, with details read from DbInventory rows. AddItem and RemoveItem keep that map in
 * step with the PlayerEquipment instance pool. GetItem builds fresh InventoryItem snapshots, and
 * the category, listing and image queries reuse it. Awake must run first, since it sets the
 * lookups these methods use.
 */
using Equipment;
using GoogleFu;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InventoryInterface : MonoBehaviour {
	public static InventoryInterface current;
	/// <summary>
	/// Equipment is keyed by instance id with quantity 1; other items are keyed by database id.
	/// </summary>
	private Dictionary<string, int>data;
	private PlayerEquipment equip;
	[HideInInspector] public Sprite imgFpo;
	private string imageSrc = "Inventory/Icons/";
	private DbInventory dbInv;
	private DbInventoryCategories dbInvCat;

	private void Awake() {
		current = this;
		equip = GetComponent<PlayerEquipment>();
		data = new Dictionary<string, int>();
		GameObject db = GameObjectExt.FindClone("_Shared/databaseObj");
		dbInv = db.GetComponent<DbInventory>();
		dbInvCat = db.GetComponent<DbInventoryCategories>();
		imgFpo = Resources.Load(imageSrc + "Fpo", typeof(Sprite)) as Sprite;
	}

	/// <summary>
	/// Unknown ids log an error and add nothing. Equipment gets one new instance per unit, each
	/// given equipLv. Other items accumulate, e.g. 3 held plus 2 gives 5.
	/// </summary>
	public void AddItem(string id, int quantity = 1, int equipLv = 0) {
		if (!System.Enum.IsDefined(typeof(DbInventory.rowIds), id)) {
			Debug.LogError("Inventory ID '" + id + "' does not exist. Please check the GoogleFu database and verify this ID has been added.");
			return;
		}
		int cur = 1;
		if (IsCategory(id, "EQUIPMENT")) { //Handle equipment differently by adding a new instance to the equipment pool
			for (int i = 0; i < quantity; i++) {
				string instId = equip.AddInstance(dbInv.GetRow(id)._prefab);
				data[instId] = 1;
				EquipmentDetails detail = equip.GetInstance(instId).GetComponent<EquipmentDetails>();
				if (detail != null) detail.upgradeLv = equipLv;
			}
		} else { //Increase quantity for standard items
			if (data.ContainsKey(id)) {
				cur = data[id];
				cur += quantity;
			} else {
				cur = quantity;
			}
			data[id] = cur;
		}
	}

	public bool IsCategory(string id, string cat) {
		return dbInv.GetRow(id)._category == cat;
	}

	/// <summary>
	/// An equipment instance is also dropped from the pool. Entries at zero or below are deleted,
	/// except GOLD, which keeps its value, so 10 minus 15 stores -5.
	/// </summary>
	public void RemoveItem(string id, int quantity = 1) {
		if (!data.ContainsKey(id)) return;
		int cur = data[id];
		if (equip.IsInstance(id)) equip.RemoveInstance(id);
		cur -= quantity;
		if (cur <= 0 && id != "GOLD") data.Remove(id);
		else data[id] = cur;
	}

	/// <summary>
	/// Takes from each matching ingredient stack until the amount is met: needing 5 from stacks of
	/// 3 and 4 removes 3, then 2. A shortfall just empties every match.
	/// </summary>
	public void RemoveIngredient(IngredientType type, int quantity) {
		List<InventoryItem> items = GetByCategory("INGREDIENTS");
		foreach (InventoryItem item in items) {
			if (!string.Equals(type.ToString(), item.details._ingredienttype, System.StringComparison.OrdinalIgnoreCase)) continue;
			int amount = Mathf.Min(quantity, item.quantity);
			RemoveItem(item.id, amount);
			quantity -= amount;
			if (quantity <= 0) return;
		}
	}

	public bool IsItem(string id, int quantity = 1) {
		return data.ContainsKey(id) && data[id] >= quantity;
	}

	public InventoryItem GetItem(string id) {
		// Instance ids use their base inventory id to find the database row; quantity is 0 when
		// the id is absent.
		string lookupId = equip.IsInstance(id) ? equip.GetInstanceInventoryId(id) : id;
		return new InventoryItem
			   {
				   id = id,
				   quantity = data.ContainsKey(id) ? data[id] : 0,
				   details = dbInv.GetRow(lookupId)
			   };
	}

	// Just check if any of that type exists or not
	public bool HasItem(string id) {
		return data.ContainsKey(id);
	}

	public Sprite GetImage(string id) {
		InventoryItem item = GetItem(id);
		Sprite img = Resources.Load("Inventory/Icons/" + item.details._image, typeof(Sprite)) as Sprite;
		if (img == null) img = imgFpo;
		return img;
	}

	public Sprite GetImage(InventoryItem item) {
		Sprite img = Resources.Load("Inventory/Icons/" + item.details._image, typeof(Sprite)) as Sprite;
		if (img == null) img = imgFpo;
		return img;
	}

	public List<InventoryItem> GetByCategory(string category) {
		List<InventoryItem> list = new List<InventoryItem>();
		List<string> keys = data.Keys.ToList();
		foreach (string key in keys) {
			InventoryItem item = GetItem(key);
			string type = item.details.GetStringData("Category");
			if (type == category)
				list.Add(item);
		}
		return list;
	}

	public List<InventoryItem> GetAll(bool includeHidden = false, Dictionary<string, bool> categoryBlacklist = null) {
		List<InventoryItem> list = new List<InventoryItem>();
		List<string> keys = data.Keys.ToList();
		foreach (string key in keys) {
			InventoryItem item = GetItem(key);
			string type = item.details.GetStringData("Category");
			// Any key in categoryBlacklist skips that category, whatever its bool value.
			if (!includeHidden && !dbInvCat.GetRow(type)._visible)
				continue;
			if (categoryBlacklist != null && categoryBlacklist.ContainsKey(type))
				continue;
			list.Add(item);
		}
		return list;
	}
}
