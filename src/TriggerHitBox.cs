/*
 * Damages each object in this trigger at most once until Clear is called. Start builds the allowed
 * tags from hitEnemy and hitFriendly, always adding Neutral, and finds the scene's CombatApi.
 * OnTriggerStay2D then applies damage plus any potion bonus through Stats and adjusts the parent
 * body's horizontal speed toward the target. It also starts combat when the player hits an enemy.
 */
using UnityEngine;
using System.Collections;
using Equipment;

public class TriggerHitBox : MonoBehaviour {
	public Vector2 force = new Vector2(10f, 0f);
	public int damage = 1;
	public bool hitEnemy;
	public bool hitFriendly;
	
	[SerializeField]
	private DamageType damageType;
	
	[SerializeField]
	private DamageSource damageOrigin;
	
	private Rigidbody2D body;
	
	[SerializeField]
	private bool playerBonusDamage;
	
	private CombatApi combat;
	private PotionApi potionApi;
	
	void Awake() {
		potionApi = Equipment.PotionApi.current;
	}
	
	private Hashtable visited = new Hashtable();
	private ArrayList validTags = new ArrayList();
	
	void Start () {
		body = GetComponentInParent<Rigidbody2D>();
	
		if (hitEnemy) {
			validTags.Add("Enemy");
		}
		
		if (hitFriendly) {
			validTags.Add("Player");
			validTags.Add("Friendly");
		}
		
		validTags.Add("Neutral");
		
		GameObject combatApi = GameObject.Find("CombatApi(Clone)");
		if (combatApi == null) {
			Debug.LogError("Failed to retrieve combat API");
			return;
		}
		
		combat = combatApi.GetComponent<CombatApi>();
	}
	
	void OnTriggerStay2D(Collider2D collision) {
		GameObject target = collision.gameObject;
		int hash = target.GetInstanceID();
		// The ID is recorded before the tag check, so a rejected object is also skipped until
		// Clear.
		if (visited.Contains(hash)) {
			return;
		}
		visited.Add(hash, true);
		
		if (!validTags.Contains(target.tag)) {
			return;
		}
		
		Stats stats = target.GetComponent<Stats>();
		if (stats != null) {
            stats.ReceiveDamage(AddBonusDamage(), force, transform, false, damageOrigin);
			stats.prevDamageType = damageType;
		}
		
		// Parent minus target, so a negative x means the target lies to the right; this runs for
		// any allowed target, with or without Stats.
		HitCallback( transform.parent.transform.position - target.transform.position );
		
		if (transform.parent.tag == "Player" && target.tag == "Enemy") {
			combat.Begin(false);
		}
	}
	
	int AddBonusDamage() {
		if (!playerBonusDamage)  {
			return damage;
		}
		
		var bonusDamage = damage;
		// Null belt entries are skipped; each potion's OnHit value adds to the base damage.
		foreach (Potion potion in potionApi.potionBelt.ToArray()) {
			if (potion != null) {
				bonusDamage += potion.OnHit();
			}
		}
		return bonusDamage;
	}
		
	float pullDistance = 1.9f;
	float pullStrength = 2f;
	public void HitCallback (Vector2 distance) {
		if (body == null) {
			return;
		}
		
		// With the parent at x 0 and the target at x 3, distance.x is -3, beyond -1.9, so the body
		// moves right at 2. A target at x 1 gives -1, inside pullDistance, so horizontal speed is
		// zeroed.
		int direction = distance.x > 0 ? -1 : 1;
		if (direction == 1 && distance.x < -1 * pullDistance) {
			body.velocity = new Vector2(pullStrength, body.velocity.y);
		} else if (direction == -1 && distance.x > pullDistance) {
			body.velocity = new Vector2(-1 * pullStrength, body.velocity.y);
		} else {
			body.velocity = new Vector2(0, body.velocity.y);
		}
	}
	
	public void Clear() {
		visited.Clear();
	}
}
