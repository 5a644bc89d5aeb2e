/*
 * At Awake, adds each inspector-listed item to the sibling InventoryInterface. When an entry is
 * flagged, it equips PlayerEquipment.current.lastInstanceId into that entry's slot. That
 * InventoryInterface's Awake must have run first, because AddItem uses lookups set there.
 */
using Equipment;
using System.Collections.Generic;
using UnityEngine;

public class InventoryStub : MonoBehaviour {
	private InventoryInterface inv;
	private PlayerEquipment equip;
	[SerializeField] private List<InventoryStubItem> stubs;

	[System.Serializable]
	public class InventoryStubItem {
		public string id;
		public int quantity;
		[Tooltip("Equipment only or it will break the loading process and the sky will fall")]
		public bool equipItem;
		public Slot equipSlot;
	}

	private void Awake () {
		inv = GetComponent<InventoryInterface>();
		equip = GetComponent<PlayerEquipment>();
		foreach (InventoryStubItem item in stubs) {
			inv.AddItem(item.id, item.quantity);
			if (item.equipItem)
				equip.SetSlot(item.equipSlot, PlayerEquipment.current.lastInstanceId);
		}
	}
}
