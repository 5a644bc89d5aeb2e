/*
 * Spawns copies of a particle prefab at random points near this object, either all at once or
 * spread over duration at the rate fixed in Awake. Update works out how many particles the elapsed
 * time calls for and creates the missing ones, so the rate holds even when frames are long.
 * particlesGenerated is the count shared by CreateParticle, Update and Instant.
 */
using UnityEngine;

public class ParticleSystem2d : MonoBehaviour {

	[SerializeField]
	private float splashRadius = 0.2f;

	[SerializeField]
	private GameObject particle;

	[SerializeField]
	[Tooltip("Time in seconds to generate particles")]
	private float duration = 5.0f;

	[Tooltip("Disable automatic particle generation, must be manually called from functions")]
	[SerializeField]
	private bool disable;

	[Header("Particle Count")]

	[SerializeField]
	private int particleMin = 5;
	
	[SerializeField]
	[Tooltip("Maximum number of particles to generate per second")]
	private int particleMax = 15;

	[SerializeField]
	[Tooltip("Set the parent object of the generated particles to a custom object")]
	private Transform customParticleParent;

	[SerializeField]
	[Tooltip("Should this emission repeat?")]
	private bool loop;



	float particleCreateDelay;
	int particleCount;
	int particlesGenerated;
	float timePassed;

	/// <summary>
	/// particleCount is drawn once here, and Random.Range on ints excludes particleMax, so 5 and 15
	/// give 5 to 14 particles. The delay is 1 / count s, so count particles come each second, e.g.
	/// 20 particles give 0.05 s between spawns.
	/// </summary>
	void Awake() {
		particleCount = Random.Range(particleMin, particleMax);
		particleCreateDelay = 1f / particleCount;
	}

	/// <summary>
	/// Unity sends Reset only in the editor, when the component is added or reset. The counters are
	/// not cleared when the component is re-enabled.
	/// </summary>
	void Reset() {
		timePassed = 0;
		particlesGenerated = 0;
	}

	Color colorOverride = Color.black;

	public void SetColor(Color c) {
		colorOverride = c;
	}


	/// <summary>
	/// These spawns also count toward particlesGenerated, so Update treats them as already made.
	/// </summary>
	public void Instant() {
		for (int i = 0, n = particleCount; i < n; i++) {
			CreateParticle();
		}
	}

	void OnEnable() {
		if (disable) {
			return;
		}

		// Zero duration means one burst. The component then disables itself so Update stops.
		if (duration == 0) {
			Instant();
			enabled = false;
		}
	}

	Vector3 GetRandomPoint() {
		// Scaling a point inside the unit circle by a second random radius packs particles toward
		// the centre.
		Vector2 offset = Random.insideUnitCircle * Random.Range(0, splashRadius);
		return new Vector3(offset.x + transform.position.x, offset.y + transform.position.y, transform.position.z);
	}

	void CreateParticle() {
		GameObject p = Instantiate(particle, GetRandomPoint(), Quaternion.identity) as GameObject;
		p.transform.parent = (customParticleParent == null) ? transform : customParticleParent;

		particlesGenerated++;

		// Black means no override, so SetColor(Color.black) keeps the prefab's own colour.
		if (colorOverride != Color.black) {
			p.GetComponent<SpriteRenderer>().color = colorOverride;
		}
	}
	
	void Update () {
		if (disable) {
			return;
		}

		timePassed += Time.deltaTime;

		// Without loop, time is capped at duration, which caps the total. For example, 5 s with a
		// 0.1 s delay gives 50 particles. With loop, the total keeps growing.
		if (!loop) {
			timePassed = Mathf.Min(timePassed, duration);
		}

		var shouldCreateTotal = (int)(timePassed / particleCreateDelay);

		while (particlesGenerated < shouldCreateTotal) {
			CreateParticle();
		}
	}



}
