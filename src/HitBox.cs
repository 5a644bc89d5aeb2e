using UnityEngine;
using System.Collections;

/**
Damages colliding entities on contact with specific layers
**/
[RequireComponent(typeof(BoxCollider2D))]
public class HitBox : MonoBehaviour {
	[Tooltip("Hit collider will be destroyed on initial impact, only allowing for 1 damage instance"), SerializeField]
	private bool destroyOnImpact;
	private bool destroyed;
	[Tooltip("Should enemies be hittable?"), SerializeField]
	private bool hitEnemy;
	[Tooltip("Should friendly units be hittable"), SerializeField]
	private bool hitFriendly;
	[Tooltip("How much damage to deal on impact")]
	public int damage = 1;
	[Tooltip("When calculating where damage is coming from, this will be used as the starting origin"), SerializeField]
	private Transform hitOrigin;
	[Tooltip("Rigidbody of whatever is dealing damage. Used to apply forward push force when dealing damage"), SerializeField]
	private Rigidbody2D pullForceRigidbody;
	[Tooltip("Amount of forward push force applied to self through pullForceRigidbody")]
	public Vector2 pullForce;
	[Tooltip("Amount of force applied to whatever is receiving damage")]
	public Vector2 hitForce = new Vector2(10f, 0f);
	[Tooltip("What kind of damage is being dealt"), SerializeField]
	private DamageType damageType;
	private Hashtable visited = new Hashtable();
	private Hashtable validTargets = new Hashtable();
	[HideInInspector]
	public bool disabled;
	public HitBoxCallback callback;

	/// <summary>
	/// Keys must match the text of the Stats type values. Neutral targets are always hittable.
	/// </summary>
	private void Awake() {
		if(hitEnemy) validTargets.Add("enemy", true);
		if(hitFriendly) validTargets.Add("friendly", true);
		validTargets.Add("neutral", true);
	}

	//Stays so it can also target enemies that may run into it (and we don't have that tag setup)
	private void OnTriggerStay2D(Collider2D collision) {
		if(disabled) return;
		
		Stats stats = collision.gameObject.GetComponent<Stats>();

		//Didn't get stats, isn't a valid target, or already impacted
		if(stats == null || !validTargets.Contains(stats.type.ToString()) || destroyed) {
			return;
		}
		//Fetch who called the trigger
		int id = collision.gameObject.GetInstanceID();
		//Avoid double calls on damage
		if(visited.Contains(id)) {
			return;
		}
		visited.Add(id, true);
		
		//Impact
		stats.ReceiveDamage(damage, hitForce, hitOrigin, true, DamageSource.Default);
		stats.prevDamageType = damageType;
		HitCallback(collision.gameObject.transform.position - hitOrigin.position);
		
		//Destroy hit box after 1 impact
		destroyed = destroyOnImpact;
	}

	//Impact callback
	public void HitCallback(Vector2 heading) {
		if(callback != null) {
			callback.Invoke();
		}
		// Push sign follows the hit side; a heading of exactly zero x pushes left.
		if(pullForceRigidbody != null) {
			int dir = heading.x > 0 ? 1 : -1;
			if(pullForce != Vector2.zero) {
				Vector2 force = pullForce;
				force.x *= dir;
				pullForceRigidbody.AddForce(force);
			}
		}
	}

	/// <summary>
	/// Resets the hit memory so that a reused box, such as a new swing, can hit the same targets
	/// again.
	/// </summary>
	public void Clear() {
		visited.Clear();
		destroyed = false;
	}
}
