/*
 * Shop screen built by ShopInventory.Open through Setup. It fills the buy and buyback galleries
 * from that shop's dictionaries. The sell gallery comes from the player's inventory, leaving out
 * quest items, potion recipes and equipped equipment. Close saves and resumes through the shop,
 * then destroys the menu.
 */
using Skill;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Menu {
    public class ShopMenu : MonoBehaviour {
        [HideInInspector]
        public ShopInventory data;

        [SerializeField]
        private GalleryManager galleryBuy;
        [SerializeField]
        private GalleryManager gallerySell;
        [SerializeField]
        private GalleryManager galleryBuyback;

        private InventoryInterface inv;
        private Equipment.PlayerEquipment equip;
        private Dictionary<string, bool> sellExclude;

        public ShopMenu() {
            // Categories left out of the sell list; passed to GetAll as the exclusion set.
            sellExclude = new Dictionary<string, bool>() {
                { "QUEST", true },
                { "POTION_RECIPE", true }
            };
        }

        private void Awake() {
            inv = GameObjectExt.FindClone("InventoryApi").GetComponent<InventoryInterface>();
            equip = GameObjectExt.FindClone("InventoryApi").GetComponent<Equipment.PlayerEquipment>();
        }

        public void Setup(ShopInventory data) {
            this.data = data;
            galleryBuy.shopMenu = this;
            gallerySell.shopMenu = this;
            galleryBuyback.shopMenu = this;

            // The buy tab is filled first; the other tabs fill when they are called.
            PopulateBuy();
        }

        public void PopulateBuy() {
            galleryBuy.Populate(data.items);
        }

        public void PopulateSell() {
            var getItems = inv.GetAll(false, sellExclude);
            // Exclude equipped equipment from sell menu
            getItems = getItems.Where(i => !(i.details._category == "EQUIPMENT" && equip.IsEquipped(i.id))).ToList();

            gallerySell.Populate(getItems);
        }

        public void PopulateBuyback() {
            galleryBuyback.Populate(data.buyback);
        }

        /// <summary>
        /// The shop is saved and the game resumed before the menu object is destroyed.
        /// </summary>
        public void Close() {
            data.Close();
            Destroy(gameObject);
        }
    }
}
