/*
 * Holds the player's health and magic, which are set from currentStats on Start, capped at those
 * values and regenerated every frame through fractional pools. Hits go through the base with
 * DamageSource.Default, so they never give weapon or ability experience. Instead each hit gives
 * defense experience and starts combat when the source is tagged Enemy.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class StatsPlayer : Stats {
	public int magic;
	public Equipment.Stats defaultStats;
	public Equipment.Stats currentStats;

	//Regen pools 
	private float magicPool;
	private float healthPool;
	private CombatApi combat;
	
	/// <summary>
	/// RecordEntity is called here because this Start replaces the base one.
	/// </summary>
	void Start() {
		RecordEntity();
		GameObject combatApi = GameObject.Find("CombatApi(Clone)");
		// If CombatApi is missing, health and magic are never set from currentStats.
		if (combatApi == null) {
			Debug.LogError("Failed to retrieve combat API");
			return;
		}
		combat = combatApi.GetComponent<CombatApi>();
		
		health = currentStats.health;
		magic = currentStats.magic;
	}

	/// <summary>
	/// Unlike the base, this does not refill health; it only copies the current value.
	/// </summary>
	public override void SyncStats() {
		if (behavior != null) {
			SharedInt sharedInt = behavior.GetVariable ("prevHealth") as SharedInt;
			if (sharedInt != null) { sharedInt.Value = health; }
		}
	}

	public override void ReceiveDamage(int damage, Vector2 force, Transform source, bool notHitBox, DamageSource damageSrc = DamageSource.Default) {
		// A dead player ignores the hit, as the base does, and gains nothing from it.
		if (health <= 0) { return; }
		base.ReceiveDamage(damage, force, source, notHitBox, DamageSource.Default);
		exp.AddDefenseExp(damage, 3);

		if (source.tag == "Enemy") {
			combat.Begin(false);
		}
	}

	public void ReceiveHealth(int health) {
		// Example: health 95, cap 100 and +10 give 100.
		this.health = Mathf.Min(health + this.health, currentStats.health);
	}

	public void ReceiveMagic(int magic) {
		this.magic = Mathf.Min(magic + this.magic, currentStats.magic);
	}

	public bool SpendMagic(int magic) {
		// When there is too little magic, nothing is spent and no experience is given.
		if (magic > this.magic) { return false; }
		exp.AddAbilityExp(magic);
		this.magic -= magic;
		return true;
	}

	//Manage regeneration
	void Update() {
		// Regen values are divided by 60 before scaling by seconds. Example: healthRegen 30 adds
		// 0.5 per second.
		healthPool += (currentStats.healthRegen / 60f) * Time.deltaTime;
		magicPool += (currentStats.magicRegen / 60f) * Time.deltaTime;

		//Transfer to actual health pool
		if (healthPool > 1) {
			int healthAdd = (int)Mathf.Floor(healthPool);
			ReceiveHealth(healthAdd);
			healthPool -= healthAdd;
		}

		if (magicPool > 1) {
			int magicAdd = (int)Mathf.Floor(magicPool);
			ReceiveMagic(magicAdd);
			magicPool -= magicAdd;
		}
	}
}
