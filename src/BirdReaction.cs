/*
 * Drives a bird that idles until an object on the CharacterA layer triggers it, then flies away
 * from that object at a rising speed. TriggerReaction arms the flight once, and Update applies it
 * each frame. The bird is destroyed when its lifetime runs out or its Stats health reaches zero,
 * and OnDestroy then releases its death particles.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class BirdReaction : MonoBehaviour
{
	Animator anim;
	bool on = false;
	int direction = 0;
	Stats stats;
	float delayTime = 0f;

	[SerializeField]
	GameObject deathParticles;

	[SerializeField]
	Vector2 speed = new Vector2();

	[SerializeField]
	bool randomizeStartFrame = false;

	[SerializeField]
	float delaySpeed = 5f;

	[SerializeField]
	string animatiorStartName = "Idle";

	[SerializeField]
	float lifetime = 6f;

	void Awake()
	{
		anim = GetComponent<Animator>();
		stats = GetComponent<Stats>();

		if (!randomizeStartFrame) {
			anim.Play(animatiorStartName);
		} else {
			// A random normalized time between 0 and 1 makes birds start at different points in
			// the idle clip.
			float offset = UnityEngine.Random.Range(0f, 1f);
			anim.Play(animatiorStartName, -1, offset);
		}
	}

	public void TriggerReaction(GameObject other)
	{
		// The on flag makes the trigger one-shot, so later calls return early.
		if (LayerMask.LayerToName(other.layer) != "CharacterA" || on) {
			return;
		}

		on = true;
		rigidbody2D.isKinematic = false;

		// direction is +1 when the bird is to the right of the other object, so it flies away from
		// it.
		if ((transform.position - other.transform.position).x > 0) {
			direction = 1;
		} else {
			direction = -1;
		}

		speed.x *= direction;

		// localScale.x is compared with the ±1 direction directly, so this expects an x scale of
		// exactly 1 or -1.
		if (transform.localScale.x != direction) {
			Flip();
		}

	}

	void Update()
	{
		if (stats != null && stats.health <= 0) {
			Destroy(gameObject);
		}

		if (!on) {
			return;
		}

		delayTime += Time.deltaTime;
		// Velocity ramps linearly from zero to speed over delaySpeed seconds; with delaySpeed 5,
		// it is half of speed after 2.5 s. Lerp clamps, so it stays at speed after that.
		rigidbody2D.velocity = Vector2.Lerp(Vector2.zero, speed, delayTime / delaySpeed);
		anim.SetBool("moving", true);

		lifetime -= Time.deltaTime;
		if (lifetime < 0) {
			Destroy(gameObject);
		}
	}

	void Flip(int dir)
	{
		// Rotate object properly
		Vector3 myScale = transform.localScale;
		myScale.x *= dir;
		transform.localScale = myScale;
	}

	void playSound(string soundGroup)
	{
		MasterAudio.PlaySound3DAndForget(soundGroup, transform);
	}

	void Flip()
	{
		Vector3 myScale = transform.localScale;
		myScale.x *= -1;
		transform.localScale = myScale;
	}

	void OnDestroy()
	{
		if (deathParticles == null) {
			return;
		}

		// Moves the particles up to the bird's parent so they are no longer a child of the object
		// being destroyed.
		deathParticles.transform.parent = transform.parent;
		deathParticles.GetComponent<ParticleSystem2d>().Instant();
	}
}
