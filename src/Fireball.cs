using UnityEngine;

public class Fireball : MonoBehaviour {
	private Animator anim;
	// Travel direction of fireball
	public Vector2 initVelocity = new Vector2(10f, 0f);
	private GameObject target;
	private Vector2 targetStick;
	// When fireball reaches stationary position, delay before self-destruction can begin
	public int killDelay = 180;
	private int damage = 10;
	private float abilityPowerMult = 1f;

	private void Start() {
		anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Called through SendMessage by the launcher. Damage is truncated to an int after scaling,
	/// e.g. 25 * 1.5 gives 37.
	/// </summary>
	private void Setup(int damage) {
		//Scale fireball damage per the player's current ability power
		this.damage = (int)(damage * abilityPowerMult);
		// This multiplies the stored field, so calling Setup a second time compounds it.
		initVelocity.x *= transform.localScale.x;
		rigidbody2D.velocity = initVelocity;
	}

	//Should the passed gameObject be considered an enemy?
	private bool IsEnemy(GameObject enemy) {
		// Any object with Stats counts, whatever its tag.
		return enemy.tag == "Enemy" || enemy.tag == "Neutral" || enemy.GetComponent<Stats>() != null;
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Player" || other.gameObject.tag == "Friendly") {
			return;
		}
		//Ignore colliders other than Enemy, unless the collider is an object with stats
		if(other.isTrigger && !IsEnemy(other.gameObject)) {
			return;
		}

		//Attach damage and rest
		Stats target = other.gameObject.GetComponent<Stats>();
		if(target != null) {
			//Dead
			if(target.type == EntityType.Object || target.health <= 0) {
				return;
			}
			target.fire = true;
			target.ReceiveDamage(damage, Vector2.right, transform, true, DamageSource.Ability);
			target.prevDamageType = DamageType.Fire;
			Destroy(gameObject);
		}
		else {
			// Removing the body and collider makes the fireball stick to what it hit; Update
			// treats the missing body as the stuck state.
			Destroy(rigidbody2D);
			Destroy(collider2D);
			transform.parent = other.gameObject.transform;
		}
	}

	private void Update() {
		if(rigidbody2D == null) {
			anim.SetBool("stick", true);
			// Counts frames, not seconds, so the lifetime depends on the frame rate.
			killDelay--;
			if(killDelay <= 0) {
				Destroy(gameObject);
			}
		}
	}
}
