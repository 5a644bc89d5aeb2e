/*
 * Crafting menu that, on Start, clears its gallery and fills it with one crafting entry per player
 * equipment item. It also exposes detail panels that entries can show or hide. Whoever opens it
 * must call Setup with the launching object, because Close sends that object a Close message
 * before destroying the menu.
 */
using UnityEngine;

namespace Menu {
    public class CraftingMenu : MonoBehaviour {

        Equipment.PlayerEquipment equip;
        public static CraftingMenu current;

        [SerializeField] private RectTransform gallery;
        [SerializeField] private GameObject galleryItem;

        public UnityEngine.UI.Text detailsTitle;
        public RectTransform detailsContent;
        public EquipmentRequirements req;
        public EquipmentStatsOutput stats;
        public EquipmentEffectOutput effect;

        public RectTransform capNotice;

        GameObject launcher;

        void Start() {
            current = this;
            equip = Equipment.PlayerEquipment.current;

            // Destroy takes effect at the end of the frame, so removing children while iterating
            // the gallery leaves the loop intact.
            foreach (Transform go in gallery) {
                Destroy(go.gameObject);
            }

            HideText();
            foreach (InventoryItem item in equip.GetAllAsItems()) {
                GalleryItemCrafting galItem = ((GameObject)Instantiate(galleryItem)).GetComponent<GalleryItemCrafting>();
                galItem.Setup(item);
                // SetParent keeps world scale by default, so localScale is reset to one
                // afterwards.
                galItem.transform.SetParent(gallery);
                galItem.transform.localScale = Vector3.one;
            }
        }

        public void ShowText() {
            detailsTitle.gameObject.SetActive(true);
            detailsContent.gameObject.SetActive(true);
        }

        public void HideText() {
            detailsTitle.gameObject.SetActive(false);
            detailsContent.gameObject.SetActive(false);
        }

        public void Close() {
            // Cleared first, so once closing starts, other code sees no open menu.
            current = null;
            launcher.SendMessage("Close");
            Destroy(gameObject);
        }

        public void Setup(GameObject go) {
            launcher = go;
        }
    }
}
