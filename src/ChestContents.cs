/*
 * Runs a one-time openable chest. When the Player enters the trigger, the interact prompt appears.
 * Pressing Interact while inside drops items, plays a category sound, starts the open animation,
 * grants foraging experience and may mark a map collectible. The opened flag is saved under the
 * object's unique id, so Awake restores it and the chest stays open across loads.
 */
using UnityEngine;

[RequireComponent(typeof(DropAPI.DropSystem))]
public class ChestContents : MonoBehaviour {

	[SerializeField] private Skill.ForageCat treasureType;
	[SerializeField] private Animator anim;

	/// <summary>
	/// Once true, both the trigger and Update ignore the player. Awake may overwrite the inspector
	/// value with the saved one.
	/// </summary>
	[SerializeField] private bool used;
	/// <summary>
	/// True only while the Player is inside the trigger of a chest that hasn't been opened.
	/// </summary>
	bool on;
	[SerializeField] private InteractKey interactKey;
	private DropAPI.DropSystem drop;
	[SerializeField] private UniqueId id;

	private MapApi mapApi;
	Skill.ExperienceApi exp;
	Rewired.Player p;

	private void Awake() {
		p = Rewired.ReInput.players.GetPlayer(0);
		drop = GetComponent<DropAPI.DropSystem>();
		if (id == null) {
			id = GetComponent<UniqueId>();
		}
		mapApi = GameObjectExt.FindClone("_Shared/Map").GetComponent<MapApi>();
		exp = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<Skill.ExperienceApi>();

		// Without a unique id, the opened state is neither saved nor loaded.
		if (id != null) {
			used = PlayerPrefsExt.GetBool(id.uniqueId);
		}
		if (anim != null) {
			anim.SetBool("used", used);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (used || other.tag != "Player") return;
		interactKey.OnShow();
		on = true;
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.tag != "Player") return;
		interactKey.OnHide();
		on = false;
	}

	void Update() {
		if (!used && on && p.GetButtonDown("Interact")) {
			drop.AddItem();

			string audio = null;
			// Only the Chest and Loot categories have a sound; any other category opens silently.
			switch (treasureType) {
				case Skill.ForageCat.Chest:
					audio = "chest_open"; break;
				case Skill.ForageCat.Loot:
					audio = "loot_interact"; break;
			}
			if (audio != null) {
				MasterAudio.PlaySound3DAndForget(audio, transform);
			}


			if (anim != null) {
				anim.SetBool("using", true);
			}
			interactKey.OnHide();
			on = false;

			// From here on, further Interact presses and trigger entries are ignored.
			used = true;
			if (id != null) {
				PlayerPrefsExt.SetBool(id.uniqueId, true);
			}
			exp.AddForagingExp(treasureType);

			if (transform.parent.tag == "Collectible") {
				mapApi.CollectItem();
			}
		}
	}

}
