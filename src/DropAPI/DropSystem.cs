/*
 * Decides at Start whether this object drops anything and, if so, which single item. It rolls once
 * against dropChance, then picks from the list with weighted odds, using a named profile in place
 * of the local list when one is given. CreateItem spawns a pickup bag from Resources that carries
 * the id and quantity in its PlayMaker variables. AddItem instead puts the item straight into the
 * inventory, plays a sound and shows a notification. Both do nothing if the roll failed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

// Drop system for an object, uses a weighted chance to determine drops
namespace DropAPI
{
    [System.Serializable]
    public class DropItem
    {
        [Tooltip("Must correspond with item database value")]
        public string itemId;
        public int quantity = 1;
        /// <summary>
        /// The weight is how many copies of the entry go into the weighted list.
        /// </summary>
        [Range(1, 10)]
        public int weight = 1;
    }

    public class DropSystem : MonoBehaviour
    {

        [Tooltip("Use a drop profile instead of manually creating a list of drops"), SerializeField]
        string dropProfileId;

        [SerializeField] List<DropItem> drops;

        static bool debug = false;

        InventoryInterface inv;

        /// <summary>
        /// Stays null when the roll in Start fails.
        /// </summary>
        DropItem dropItem;

        static string PREFAB_ID = "Prefabs/PickupBag";

        void Start()
        {
            inv = InventoryInterface.current;

            if (!IsDrop()) return;

            // Override local drops with drop profile if applicable
            if (!string.IsNullOrEmpty(dropProfileId))
            {
                drops = DropProfiles.current.GetProfile(dropProfileId);
            }

            // Create a weighted list of item drops
            List<DropItem> items = GetWeightedList(drops);
            dropItem = RandomArrayItem(items);
        }

        List<DropItem> GetWeightedList(List<DropItem> items)
        {
            List<DropItem> list = new List<DropItem>();

            // Create weighted drop chance
            for(int i = 0, l = items.Count; i < l; i++)
            {
                if(debug) Debug.Log(string.Format("Adding item id {0} with quantity {1}", items[i].itemId, items[i].quantity));

                // Example: weights A = 1 and B = 3 give [A, B, B, B], so B is picked 3 times in 4.
                list.AddRange(Enumerable.Repeat(items[i], items[i].weight));
            }

            if (debug) Debug.Log("Drop chance total " + list.Count);

            return list;
        }

        DropItem RandomArrayItem(List<DropItem> items)
        {

            if (debug) Debug.Log(string.Format("Get random item from 0 to {0}", items.Count - 1));

            // Random.Range with ints excludes the maximum, so the index runs from 0 to Count - 1.
            return items[Random.Range(0, items.Count)];
        }

        public void CreateItem()
        {
            CreateItem(transform.position);
        }

        public void CreateItem(Vector3 pos)
        {
            if (dropItem == null) return;

            GameObject resource = (GameObject)Resources.Load(PREFAB_ID, typeof(GameObject));
            GameObject clone = (GameObject)Instantiate(resource);

            PlayMakerFSM fsm = clone.GetComponentInChildren<PlayMakerFSM>();
            // The FSM must define a string "itemId" and an int "quantity".
            fsm.FsmVariables.GetFsmString("itemId").Value = dropItem.itemId;
            fsm.FsmVariables.GetFsmInt("quantity").Value = dropItem.quantity;

            clone.transform.position = pos;
            // The bag becomes a sibling of the dropping object, not its child.
            clone.transform.parent = transform.parent;

            return;
        }

        public void AddItem()
        {
            if (dropItem == null) return;

            // Only the GOLD item uses its own sound bank.
            string soundBank = dropItem.itemId == "GOLD" ? "gold_pickup" : "item_pickup";
            MasterAudio.PlaySound3DAndForget(soundBank, transform);
            inv.AddItem(dropItem.itemId, dropItem.quantity);
            Menu.Notification.current.AddItem(dropItem.itemId, dropItem.quantity);
        }

        [Range(0, 1), SerializeField]
        float dropChance = 0.5f;

        bool IsDrop()
        {
            // Random.value can be 0 or 1, so a dropChance of 1 always drops. With the default 0.5,
            // it drops about half the time.
            return Random.value <= dropChance;
        }

    }
}
