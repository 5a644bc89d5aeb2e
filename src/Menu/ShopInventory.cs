/*
 * Holds a shop's stock and the player's sold items (buyback), both keyed by id. Stock and buyback
 * are saved to PlayerPrefs under keys prefixed with this object's unique id. Open loads the saved
 * state, spawns the shop menu and pauses the game. The menu calls Purchase, Sell and Buyback,
 * which move gold and items through the inventory and grant dialogue experience. Close saves the
 * state and resumes the game, so Open must run before these calls and Close after them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Menu {
    [RequireComponent(typeof(UniqueId))]
    public class ShopInventory : MonoBehaviour {
        private InventoryInterface inv;
        /// <summary>
        /// Disabled while the shop is open so the other menu logic stays inactive.
        /// </summary>
        private PlayMakerFSM menuManager;
        private Equipment.PlayerEquipment equip;
        private Skill.ExperienceApi exp;

        [Tooltip("The shop menu loaded into existence on interaction")]
        [SerializeField]
        private GameObject shopPrefab;
        [SerializeField]
        private List<ShopItem> itemsList;
        [HideInInspector]
        public Dictionary<string, ShopItem> items;
        [HideInInspector]
        public Dictionary<string, ShopItem> buyback;
        private UniqueId id;

        private void Awake() {
            inv = GameObjectExt.FindClone("InventoryApi").GetComponent<InventoryInterface>();
            equip = Equipment.PlayerEquipment.current;

            id = GetComponent<UniqueId>();

            // ToDictionary throws if two listed items share an itemId.
            items = itemsList.ToDictionary(i => i.itemId);

            menuManager = GameObjectExt.FindClone("_Shared/MenuApi").GetComponent<PlayMakerFSM>();
            exp = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<Skill.ExperienceApi>();
        }

        public void Open() {
            // Can't interact while paused
            if (Time.timeScale == 0.0f) {
                return;
            }

            // Runs before the menu spawns so the galleries read the saved stock.
            Load();

            GameObject shopMenu = Instantiate(shopPrefab) as GameObject;
            ShopMenu menu = shopMenu.GetComponent<ShopMenu>();
            menu.Setup(this);

            Time.timeScale = 0.0f;
            menuManager.enabled = false;
        }

        public void Close() {
            Save();

            // Resumes at normal speed no matter what the scale was before Open.
            Time.timeScale = 1.0f;
            menuManager.enabled = true;
        }

        /// <summary>
        /// Saved format is "id|quantity|equipLv/" per entry. Once saved, items holds the saved
        /// entries alone with their quantities, so sold-out stock stays gone; an id that is no
        /// longer in itemsList throws a KeyNotFoundException.
        /// </summary>
        public void Load() {
            string savedItems = PlayerPrefs.GetString(id.uniqueId + "items");
            string savedBuyback = PlayerPrefs.GetString(id.uniqueId + "buyback");

            // Without a saved key the designer list is kept as it is.
            if (PlayerPrefs.HasKey(id.uniqueId + "items")) {
                Dictionary<string, ShopItem> stock = items;
                items = new Dictionary<string, ShopItem>();
                foreach (string s in savedItems.Split('/')) {
                    if (string.IsNullOrEmpty(s)) {
                        continue;
                    }

                    string[] attr = s.Split('|');
                    // Reuses the original ShopItem objects, so the loaded quantity is written into
                    // those same objects; the saved equipLv is not read for stock.
                    items[attr[0]] = stock[attr[0]];
                    items[attr[0]].quantity = System.Convert.ToInt32(attr[1]);
                }
            }

            // Buyback is rebuilt on every Load, so earlier in-memory entries are dropped.
            buyback = new Dictionary<string, ShopItem>();

            if (!string.IsNullOrEmpty(savedBuyback)) {
                foreach (string s in savedBuyback.Split('/')) {
                    if (string.IsNullOrEmpty(s)) {
                        continue;
                    }

                    string[] attr = s.Split('|');
                    string key = attr[0];

                    // Create a new key for equipment buybacks in case of multiples
                    if (inv.IsCategory(key, "EQUIPMENT")) {
                        // Equipment entries get a fresh GUID suffix so several sold copies of the
                        // same id keep separate keys, each with its own level.
                        key += "_" + System.Guid.NewGuid().ToString();
                    }

                    buyback[key] = new ShopItem()
                    {
                        itemId = attr[0],
                        quantity = System.Convert.ToInt32(attr[1]),
                        equipLv = System.Convert.ToInt32(attr[2]),
                        key = key
                    };
                }
            }
        }

        /// <summary>
        /// Lowers the stock, charges quantity * cost gold and adds the items; entries not marked
        /// infinite are removed once they reach zero.
        /// </summary>
        public void Purchase(string itemId, int quantity, int cost) {
            // Remove from buy gallery
            items[itemId].quantity -= quantity;

            // Add/Remove items
            inv.RemoveItem("GOLD", quantity * cost);
            inv.AddItem(itemId, quantity, 0);

            // Expereince based on customers dialogue level
            exp.AddDialogueExp(quantity * cost);

            // Remove non infinite items
            if (!items[itemId].infinite && items[itemId].quantity <= 0) {
                items.Remove(itemId);
            }
        }

        public void Sell(string itemId, int quantity, int cost) {
            // An equipment instance id maps back to its base inventory id, which is what gets
            // saved.
            string inventoryId = equip.IsInstance(itemId) ? equip.GetInstanceInventoryId(itemId) : itemId;

            // Add sold item quantity if more than one exists
            if (buyback.ContainsKey(itemId)) {
                 buyback[itemId].quantity += quantity;
            }
            else {
                buyback[itemId] = new ShopItem()
                {
                    itemId = inventoryId,
                    quantity = quantity,
                    equipLv = equip.IsInstance(itemId) ? equip.GetInstanceLv(itemId) : 0,
                    key = itemId
                };
            }

            // Expereince based on customers dialogue level
            exp.AddDialogueExp(quantity * cost);

            // Remove items and add gold
            inv.AddItem("GOLD", quantity * cost, 0);
            // The item is removed by the id passed in, which for equipment is the instance id.
            inv.RemoveItem(itemId, quantity);
        }

        /// <summary>
        /// Equipment is re-added by its base id at its saved level; other items are added by the
        /// key passed in.
        /// </summary>
        public void Buyback(string itemId, int quantity, int cost) {
            // Remove bought back items
            buyback[itemId].quantity -= quantity;

            // Remove gold and add items
            inv.RemoveItem("GOLD", quantity * cost);

            // Instanced equipment will have an instance id, which needs to be recreated
            if (inv.IsCategory(buyback[itemId].itemId, "EQUIPMENT")) {
                inv.AddItem(buyback[itemId].itemId, quantity, buyback[itemId].equipLv);
            }
            else {
                inv.AddItem(itemId, quantity, 0);
            }

            // Expereince based on customers dialogue level
            exp.AddDialogueExp(quantity * cost);

            // Remove items when depleted
            if (buyback[itemId].quantity <= 0) {
                buyback.Remove(itemId);
            }
        }

        public void Save() {
            string savedItems = string.Empty;
            string savedBuyback = string.Empty;

            foreach (KeyValuePair<string, ShopItem> kvp in items) {
                // Each entry is written from its ShopItem fields, so a key with a GUID suffix is
                // saved as its base itemId, e.g. "SWORD|1|2/".
                savedItems += kvp.Value.itemId + "|" + kvp.Value.quantity + "|" + kvp.Value.equipLv + "/";
            }

            foreach (KeyValuePair<string, ShopItem> kvp in buyback) {
                savedBuyback += kvp.Value.itemId + "|" + kvp.Value.quantity + "|" + kvp.Value.equipLv + "/";
            }

            PlayerPrefs.SetString(id.uniqueId + "items", savedItems);
            PlayerPrefs.SetString(id.uniqueId + "buyback", savedBuyback);
        }
    }
}
