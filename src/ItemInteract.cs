/*
 * Lets the player pick up an item once. Standing in the trigger shows the prompt, and pressing
 * Interact adds one itemID to the inventory. The object is then hidden, either through the
 * Animator's "used" flag or by disabling its sprite.
 */
using UnityEngine;
using Rewired;

public class ItemInteract : MonoBehaviour {
    /// <summary>
    /// on means the player is inside the trigger; used is set once and never cleared.
    /// </summary>
    private bool on, used;
    [SerializeField]
    private string itemID;
    [SerializeField]
    private InteractKey interactIcon;

    private Animator anim;

    private Player p;

    private void Awake() {
        anim = GetComponent<Animator>();
        p    = ReInput.players.GetPlayer(0);
    }

    private void Hide() {
        if (anim) {
            anim.SetBool("used", true);
        }
        else {
            GetComponent<SpriteRenderer>().enabled = false;
        }

        used = true;
        on = false;
        interactIcon.OnHide();
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.tag != "Player") {
            return;
        }

        // After pickup, entering no longer shows the prompt, but on still tracks presence.
        if (!used) {
            interactIcon.OnShow();
        }

        on = true;
    }

    private void OnTriggerExit2D(Collider2D other) {
        if (other.tag != "Player") {
            return;
        }
        interactIcon.OnHide();
        on = false;
    }

    private void Update() {
        if (!on) {
            return;
        }

        if (used) {
            return;
        }

        // GetButtonDown is true only on the frame the button is pressed, so holding it adds just
        // one item.
        if (!p.GetButtonDown("Interact")) {
            return;
        }

        InventoryInterface.current.AddItem(itemID, 1);
        Hide();
    }
}
