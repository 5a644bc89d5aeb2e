using HutongGames.PlayMaker;
using UnityEngine;

public class PlatformerCharacter2D : MonoBehaviour
{
	[SerializeField] private LayerMask whatIsGround;		// A mask determining what is ground to the character
	private Transform groundCheck;							//Collider for checking if grounded
	public bool grounded;									// Whether or not the player is grounded.
	private Transform ceilingCheck;							//Collider for checking if we need to finish our slide early
	public GameObject fireballEmitter;
	private Animator anim;									// Reference to the player's animator component.
	private bool facingRight = true;						// For determining which way the player is currently facing.
	private bool disableWalk, disableAttack, disableSlide;	//Enable or disable controls in cases of blocking animations
	[SerializeField] private float maxSpeed = 10f;			// The fastest the player can travel in the x axis.
	[SerializeField] private float jumpForce = 400f;		// Amount of force added when the player jumps.
	private float climbSpeed = 5f;
	private float groundedRadius = 0.2f;					// Radius of the overlap circle to determine if grounded
	private float ceilingRadius = 0.01f;					// How big to make the ceiling check circle, used for early slide ending

	private PlayMakerFSM attackManager;				//This usually holds a FSM for a string yes, but these are Unity FSM delegates for character swapping
	private TriggerHitBox hitBox;
	public string weaponId = "SwordDefault";

	void Start() {
		// Takes the first TriggerHitBox, including inactive children; at least one must exist.
		hitBox = gameObject.GetComponentsInChildren<TriggerHitBox>(true)[0];

		SetWeapon(weaponId);
	}
	
	/// <summary>
	/// Runs before Start, so a destroyed duplicate never reaches SetWeapon.
	/// </summary>
	void Awake()
	{
		//Destroy doubles of the player controller on "reset"
		if (GameObject.FindGameObjectsWithTag("Player").Length > 1) {
			GameObject.DestroyImmediate(this.gameObject);
			return;
		}
		
		groundCheck = transform.Find("GroundCheck");
        ceilingCheck = transform.Find("CeilingCheck");
		anim = GetComponent<Animator>();
	}
	
	
	void FixedUpdate()	{
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
		anim.SetBool("Ground", grounded);
		anim.SetBool("Move", !disableWalk);
        
		// Signed value, unlike Speed, so the animator can tell rising from falling.
		anim.SetFloat("vSpeed", rigidbody2D.velocity.y); //Causes twitching on bouncing (wall or ground)
	}
	
	/// <summary>
	/// Slide runs first so its disableWalk and disableAttack take effect in the same step, blocking
	/// Move and Attack.
	/// </summary>
	public void Poll(float move, bool attack, bool attackAlt, bool crouch, bool jump, bool jumpRelease) {
		Slide(crouch, attack);
		Move(move, crouch, jump, jumpRelease);
		Attack(attack, attackAlt);
	}

	public void Climb(float h, float v) {
		rigidbody2D.velocity = new Vector2(h * climbSpeed, v * climbSpeed);
	}
	
	private void Move(float move, bool crouch, bool jump, bool jumpRelease)	{
		if (disableWalk) {
			return;
		}
		// Crouch plus jump does nothing here; Platform uses this pair for dropping through.
		if (crouch && jump) {
			return;
		}

		//Prevent the ability to uncrouch in an attempt to block or replay animations under different circumstances
		if (!crouch) {
			//If the player is crouching and there's something above them, they must continue crouching
			if (anim.GetBool("Crouch") && Physics2D.OverlapCircle(ceilingCheck.position, ceilingRadius, whatIsGround)) {
				crouch = true;
			}
		}
		anim.SetBool("Crouch", crouch);

		if (jumpRelease) {
			// Releasing jump while rising faster than 3 cuts upward speed to 2, giving short hops.
			if (rigidbody2D.velocity.y > 3) {
				rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 2);
			}
		}

		anim.SetFloat("Speed", Mathf.Abs(move));
		
		if (!crouch) {
            //Avoid making the player jump to the ground or faster than walk speed in the same direction
            float moveX = rigidbody2D.velocity.x;
            // Only speeds below maxSpeed are replaced by input. A rightward speed above it, such
            // as a slide's 15 with maxSpeed 10, is kept, but any leftward speed is always
            // replaced.
            if (moveX < maxSpeed) {
                moveX = move * maxSpeed;
            }
			//Move in the x axis
			rigidbody2D.velocity = new Vector2(moveX, rigidbody2D.velocity.y);
		} else {
			//If crouching, we don't allow moving on x axis
			rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
		}
		
		
		// If the input is moving the player right and the player is facing left...
		if (move > 0 && !facingRight)
			// ... flip the player.
			Flip();
		// Otherwise if the input is moving the player left and the player is facing right...
		else if (move < 0 && facingRight)
			// ... flip the player.
			Flip();
		
		//if player is on the ground and jump is pressed, do the player jump force
		if (grounded && jump) {
			// Set at once so the animator leaves the ground state before the next overlap check.
			anim.SetBool("Ground", false);
			rigidbody2D.AddForce(new Vector2(0f, jumpForce));
		}
	}
	
	
	private void Slide(bool crouch, bool attack) {
		if (disableSlide) {
			return;
		}
		// Slide starts at 15 along facing and stays locked until EndSlide, which must be called,
		// likely from an animation event.
		if (crouch && attack && grounded) {
			//Begin animation sequence
			disableWalk = true;
			disableAttack = true;
            anim.SetBool("Slide", true);

			LocalVelocity(new Vector2(15f, 0));
		}
	}
    /// <summary>
    /// Zeroes all velocity, including vertical.
    /// </summary>
    public void EndSlide() {
        disableWalk = false;
		disableAttack = false;

		LocalVelocity(new Vector2(0f, 0));

        anim.SetBool("Slide", false);
    }

	private void Attack(bool attack, bool attackAlt) {
		if (disableAttack) {
			return;
		}
		// If the player should attack...
		if (attackAlt) {
			ThrowFireball();
		} else if (attack) {
            // attackManager must already be set by SetWeapon, or this throws.
            attackManager.Fsm.Event("Next");
		}
	}

	void ThrowFireball() {
		fireballEmitter.SendMessage("Shoot");

		//Refresh the playmaker attack event in order to fix the delay that would prevent it from stabbing immediately later
		attackManager.enabled = false;
		attackManager.enabled = true;
	}
	
	/// <summary>
	/// Replaces velocity outright with x mirrored by facing; (15, 0) facing left gives (-15, 0).
	/// </summary>
	public void LocalVelocity(Vector2 force) {
		//If the player is currently facing left, reverse the X axis of the force
		int dir = facingRight ? 1 : -1;
		force.x *= dir;
		rigidbody2D.velocity = force;
	}

	/// <summary>
	/// Lets the player turn toward the held direction as the attack begins, since Move is blocked
	/// during it.
	/// </summary>
	public void BeginAttack() {
		disableWalk = true;
		disableSlide = true;

        hitBox.Clear();

		var move = Input.GetAxis("Horizontal");

		// If the input is moving the player right and the player is facing left...
		if (move > 0 && !facingRight)
			// ... flip the player.
			Flip();
		// Otherwise if the input is moving the player left and the player is facing right...
		else if (move < 0 && facingRight)
			// ... flip the player.
			Flip();
	}

	/// <summary>
	/// Restarting the FSM returns the combo to its start state.
	/// </summary>
	public void EndAttack() {
        attackManager.enabled = false;
        attackManager.enabled = true;

        disableWalk = false;
        disableSlide = false;
	}

	/// <summary>
	/// Selects the PlayMakerFSM whose name equals id; if none matches, the previous one is
	/// re-enabled and kept. With no previous FSM and no match, this throws.
	/// </summary>
	public void SetWeapon(string id) {
		weaponId = id;
        if (attackManager) {
		    attackManager.enabled = false;
        }
        foreach (PlayMakerFSM fsm in GetComponents<PlayMakerFSM>()) {
            if (fsm.FsmName == id) {
                attackManager = fsm;
            }
        }

        attackManager.enabled = true;
	}
	
	/// <summary>
	/// Facing is kept by negating x scale, so child offsets mirror with the sprite.
	/// </summary>
	private void Flip()	{
		// Switch the way the player is labelled as facing.
		facingRight = !facingRight;
		
		// Multiply the player's x local scale by -1.
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
}
