/*
 * Explosive object that blows up on the first damage it takes while its health is above zero.
 * Explode moves the explosion object under the owner's parent and activates it, so the explosion
 * outlives the owner, which is then destroyed.
 */
using UnityEngine;

public class DestructibleObjectExplosive : Stats {

	[SerializeField] private GameObject explosion;
	[Tooltip("Top level element of the hiearchy")]
	[SerializeField] private GameObject owner;

	public override void ReceiveDamage(int damage, Vector2 force, Transform source, bool notHitBox, DamageSource damageSrc=0) {
		if (health <= 0) return;

		health -= damage;
		Explode();
	}

	public void Explode() {
		// Reparented first, because an explosion left inside the owner's hierarchy would be
		// destroyed along with it.
		explosion.transform.parent = owner.transform.parent;
		explosion.SetActive(true);

		Destroy(owner);
	}
}
