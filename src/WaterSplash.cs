using UnityEngine;

public class WaterSplash : MonoBehaviour {
	
	[SerializeField]
	private ParticleSystem2d splash;
	
	private SpriteRenderer sprite;
	private Bounds spriteBounds;
	private float initTimestamp;
	public static bool inWater = false;

	/// <summary>
	/// Places the splash at the top middle of this water sprite and tints it with the sprite's
	/// color.
	/// </summary>
	void Awake () {
		sprite = GetComponent<SpriteRenderer>();
		spriteBounds = sprite.bounds;
		splash.transform.position = new Vector3(spriteBounds.center.x, spriteBounds.max.y, spriteBounds.center.z);
		splash.SetColor(sprite.color);
	}
	
	void Start() {
		initTimestamp = Time.time;
	}

	/// <summary>
	/// Plays a splash with sounds when a collider enters or leaves, ignoring circle colliders. The
	/// splash moves to the crossing point, clamped within the sprite's width, and the static
	/// inWater flag, shared by every instance, is set to match.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {	
		if (!IsReady()) {
			return;
		}
		
		if (other.GetType() == typeof(CircleCollider2D)) {
			return;
		}
		
		UpdatePos(other.transform);
		splash.Instant();
		MasterAudio.PlaySound3DAndForget("water_splash_in", transform);
		MasterAudio.PlaySound("water_movement");

		inWater = true;
	}

	void OnTriggerExit2D(Collider2D other) {
		if (!IsReady()) {
			return;
		}
		
		if (other.GetType() == typeof(CircleCollider2D)) {
			return;
		}
		
		UpdatePos(other.transform);
		splash.Instant();
		
		MasterAudio.PlaySound3DAndForget("water_splash_out", transform);
		MasterAudio.PauseSoundGroup("water_movement");
		inWater = false;			
	}
	
	void UpdatePos(Transform target) {
		float x = Mathf.Clamp(target.position.x, spriteBounds.min.x, spriteBounds.max.x);
		
		splash.transform.position = new Vector3(x, splash.transform.position.y, splash.transform.position.z);
	}
	
	bool IsReady() {
		// Trigger events in the first half second after Start are ignored.
		return (Time.time - initTimestamp) > 0.5f;
	}
}
