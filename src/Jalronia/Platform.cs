using UnityEngine;

namespace Jalronia {
	/// <summary>
	/// One-way platform: collision with the player is ignored unless the player's sprite bottom is
	/// above the platform top plus padTop and they are not rising.
	/// </summary>
	public class Platform : MonoBehaviour {

		float padTop = -0.2f;	//If the player is this much above the platform then they fall through

		SpriteRenderer playerGraphic;
		Rigidbody2D playerBody;
		BoxCollider2D playerBox;
		CircleCollider2D playerCircle;
		bool visible;

		[SerializeField] bool enableDrop;
		[SerializeField] bool pathfinderIgnore;
		[SerializeField] bool ignoreBoulder;

		Rewired.Player p;

		void Awake() {
			p = Rewired.ReInput.players.GetPlayer(0);

			// Layers 11 and 12 are set by number, so they must match the project's layer list.
			if (!pathfinderIgnore) {
				gameObject.layer = 11;	//Platform
			} else {
				gameObject.layer = 12;	//PlatformPathfinderIgnore
			}

			if (ignoreBoulder) {
				var boulders = GameObject.FindGameObjectsWithTag("Boulder");

				foreach(GameObject boulder in boulders) {
					foreach(BoxCollider2D box in boulder.GetComponents<BoxCollider2D>()) {
						// Permanently ignores collisions between this platform and every
						// Boulder-tagged collider present at Awake; boulders spawned later are not
						// covered.
						Physics2D.IgnoreCollision(collider2D, box);
					}

					foreach(CircleCollider2D circle in boulder.GetComponents<CircleCollider2D>()) {
						Physics2D.IgnoreCollision(collider2D, circle);
					}
				}
			}
		}

		void Start() {
			var player = PlayerAPI.current.gameObject;

			playerGraphic = player.GetComponent<SpriteRenderer>();
			playerBody = player.GetComponent<Rigidbody2D>();
			playerBox = player.GetComponent<BoxCollider2D>();
			playerCircle = player.GetComponent<CircleCollider2D>();

			//Check if the player is above the platform or not, and force the result
			ToggleCollision((playerGraphic.bounds.min.y > (collider2D.bounds.max.y + padTop)), playerBody.velocity.y, true);
		}

		void FixedUpdate() {
			var dropping = IsDropping();

			if (!dropping) {
				ToggleCollision((playerGraphic.bounds.min.y > (collider2D.bounds.max.y + padTop)), playerBody.velocity.y);
			} else {
				ToggleCollision(false);	//Reset the ignore colliders so the player will fall through
			}
		}

		bool IsDropping() {
			if (!enableDrop) {
				return false;
			}
			// Drop-through needs down and Jump held together.
			return p.GetAxis("Vertical") < -0.01f && p.GetButton("Jump");
		}

		void ToggleCollision(bool isEnabled) {
			if (isEnabled) {
				// The -0.2 velocity stands in for falling, so true always re-enables collision.
				ToggleCollision(true, -.2f);
			} else {
				ToggleCollision(false, 0f);
			}
		}

		void ToggleCollision(bool above, float velY, bool force = false) {
			//If the player's status hasn't been altered, just return to avoid useless calls
			if (above == visible && !force) {
				return;
			}

			//If the player is above the platform and heading downwards, enable collision
			if (above && velY < 0.1f) {
				ToggleColliders(false);
				SetDepth(0f);
				visible = true;
			} else {
				ToggleColliders(true);
				SetDepth(-.2f);
				visible = false;
			}
		}

		/// <summary>
		/// ignore true means the player passes through.
		/// </summary>
		void ToggleColliders(bool ignore) {
			Physics2D.IgnoreCollision(collider2D, playerBox, ignore);
			Physics2D.IgnoreCollision(collider2D, playerCircle, ignore);
		}

		/// <summary>
		/// The z shift from 0 to -0.2 likely changes draw order relative to the player, whose z is
		/// not shown.
		/// </summary>
		void SetDepth(float depth) {
			var position = transform.position;
			position.z = depth;
			transform.position = position;
		}
	}
}
