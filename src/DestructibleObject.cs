/*
 * Breakable scenery destroyed by the first hit. The hit grants foraging experience, plays a sound,
 * releases its particles, spawns a drop and saves the object as destroyed under its unique id.
 * Awake reads that saved flag and removes objects already broken on an earlier visit.
 */
using UnityEngine;

public class DestructibleObject : Stats {

	[SerializeField] private Transform particles;
	[SerializeField] private string damageSound;
	[SerializeField] private DropAPI.DropSystem dropSystem;
	[SerializeField]	[Range(-3,3)] private float soundPitch = 1f;
	[SerializeField] private float destroyForce = 3f;


	private void Awake() {
		if (particles == null) {
			particles = transform.Find("Particles");
		}
		if (uniqueId == null) {
			uniqueId = GetComponent<UniqueId>();
		}
        exp = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<Skill.ExperienceApi>();
        // Needs a UniqueId, either assigned or on this object; a saved true removes the object
        // before play.
        if (PlayerPrefsExt.GetBool(uniqueId.uniqueId)) { Destroy(gameObject); }
        
    }

	public override void ReceiveDamage(int damage, Vector2 force, Transform source, bool notHitBox, DamageSource damageSrc = 0) {
		// Health isn't reduced, so any damage destroys the object.
		if (health <= 0) return;

        Skill.ExperienceApi.current.AddForagingExp(Skill.ForageCat.Destructible);
		
		if (!string.IsNullOrEmpty(damageSound)) {
			MasterAudio.PlaySound3DAndForget(damageSound, transform, soundPitch:soundPitch);
		}

		Vector3 dir;
		// The attacker is taken to be the source's parent. For example, an attacker at x=5 and
		// this object at x=2 give dir.x=3, which is passed to the particle thrower. Without a
		// parent, Vector3.right is used.
		if (source != null && source.parent != null) {
			dir = source.parent.transform.position - transform.position;
		} else {
			dir = Vector3.right;
		}
		
		if (dir.x > 0) {
			force.x *= destroyForce * -1;
		}

		if (particles != null) {
			particles.gameObject.SetActive(true);
			particles.GetComponent<ParticleThrower>().Throw(dir.x);
		}
		
		if (dropSystem != null) {
			dropSystem.CreateItem();
		}

        PlayerPrefsExt.SetBool(uniqueId.uniqueId, true); 

        Destroy(gameObject);
	}
}
