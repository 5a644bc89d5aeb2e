/*
 * Holds an entity's health and registers it with the shared EntityTypeApi on Start, then removes
 * it when destroyed. ReceiveDamage gives experience when an enemy is hit by the player or an
 * ability. It then pushes the body away from the source, subtracts the damage and, on death,
 * stores a flag under the entity's unique id. SyncStats refills health and copies it into the
 * behavior tree variable "prevHealth".
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class Stats : MonoBehaviour {
	public int health;
	public bool fire = false;
	[HideInInspector] public DamageType prevDamageType;
	public int healthMax = 999;	//The limit the original object starts out with, it may be upped by skills

	[HideInInspector] public Skill.ExperienceApi exp;
	public EntityType type;
	private EntityTypeApi typeApi;
	[HideInInspector] public Behavior behavior;
	public UniqueId uniqueId;

	void Awake() {
		behavior = GetComponent<Behavior>();
		uniqueId = GetComponent<UniqueId>();
		// A shared ExperienceApi must exist before Awake.
		exp = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<Skill.ExperienceApi>();
	}

	void Start() {
		RecordEntity();
	}

	void OnDestroy() {
		// typeApi stays null if RecordEntity never ran, and then nothing is removed.
		if (typeApi != null) { typeApi.RemoveType(this.gameObject, type); }
	}

	public virtual void SyncStats() {
		health = healthMax;
		if (behavior != null) {
			SharedInt sharedInt = behavior.GetVariable("prevHealth") as SharedInt;
			if (sharedInt != null) { sharedInt.Value = health; }
		}
	}

	public virtual void ReceiveDamage(int damage, Vector2 force, Transform source, bool rootHitbox = true, DamageSource damageSrc = DamageSource.Default) {
		// A dead entity ignores hits, so the experience and the death flag come only from hits
		// taken while it is alive.
		if (health <= 0) { return; }

		//Listen for experience mining
		if (type == EntityType.enemy) {
			if (damageSrc == DamageSource.Player) {
				exp.AddWeaponExp(damage, 1);
			}

			if (damageSrc == DamageSource.Ability) {
				exp.AddAbilityExp(damage, 1);
			}
		}

		Vector3 dir;
		// When rootHitbox is false, the direction is measured from the source's parent.
		if (rootHitbox) {
			dir = (source.transform.position - transform.position);
		} else {
			dir = (source.parent.transform.position - transform.position);
		}

		//Apply force in the opposite direction
		if (dir.x > 0) {	force.x *= -1; }
		if (rigidbody2D != null) { rigidbody2D.AddForce(force); }

		//Apply damage
		health -= damage;
		// Health can go below zero, and the death flag is saved only for entities with a UniqueId.
		if (health <= 0 && uniqueId != null) {
			PlayerPrefsExt.SetBool(uniqueId.uniqueId, true);
		}
	}

	public void RecordEntity() {
		typeApi = GameObjectExt.FindClone("_Shared/EntityTypeApi").GetComponent<EntityTypeApi>();
		typeApi.AddType(gameObject, type);
	}
}
