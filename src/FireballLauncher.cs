/*
 * Fires a fireball from this child object when the player can pay its magic cost.
 */
using UnityEngine;

public class FireballLauncher : MonoBehaviour {
	public GameObject fireballPrefab;
	private StatsPlayer stats;
	[SerializeField]
	private int magicCost = 50;

	void Awake() {
		stats = transform.parent.GetComponent<StatsPlayer>();
	}

	public void Shoot() {
		if(!stats.SpendMagic(magicCost)) return;

		GameObject instance = Instantiate(fireballPrefab, transform.position, Quaternion.identity) as GameObject;
		// A negative parent x scale reverses the fireball's launch speed in the fireball's Setup.
		instance.transform.localScale = transform.parent.localScale;
		instance.SendMessage("Setup", stats.currentStats.abilityPower);
	}
}
