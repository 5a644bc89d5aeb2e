/*
 * A one-time pickup. While the player is inside the trigger, pressing Interact adds itemID to the
 * inventory, shows a notification, grants foraging experience and marks the plant used. The used
 * flag is saved under id.uniqueId and read back in Awake, so a picked plant stays picked.
 */
using UnityEngine;

public class PickupPlant : MonoBehaviour {
	
	[SerializeField] InteractKey interactKey;
	[SerializeField] string itemID;
	[SerializeField] UniqueId id;
	bool used;
	bool on;
	Animator anim;
	Skill.ExperienceApi exp;
	Rewired.Player p;

	void Awake() {
		anim = GetComponent<Animator>();
		exp = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<Skill.ExperienceApi>();
		p = Rewired.ReInput.players.GetPlayer(0);

		if (PlayerPrefsExt.GetBool(id.uniqueId)) {
			anim.SetBool("used", true);
			interactKey.OnHide();
			on = false;
			used = true;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		// A used plant shows no prompt, but leaving the trigger still hides it.
		if (used || other.tag != "Player") {
			return;
		}
		interactKey.OnShow();
		on = true;
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.tag != "Player") {
			return;
		}
		interactKey.OnHide();
		on = false;
	}

	void Update() {
		if (!p.GetButtonDown("Interact") || !on || used) {
			return;
		}
		InventoryInterface.current.AddItem(itemID, 1);
		Menu.Notification.current.AddItem(itemID, 1);
		exp.AddForagingExp(Skill.ForageCat.Loot);
		anim.SetBool("used", true);
		interactKey.OnHide();
		on = false;
		used = true;
		PlayerPrefsExt.SetBool(id.uniqueId, true);
	}

}
