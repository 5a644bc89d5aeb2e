/*
 * Drives an AI character. Its Behavior Designer tree is ticked from Update each frame. Physics
 * steps check ground contact and feed grounded and velocity values to the animator. UpdateFlip and
 * SetFlip turn it to face the direction of travel.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;



public class CoalCloneApi : MonoBehaviour {

	private Behavior behavior;

	[SerializeField] private Animator anim;
	public LayerMask whatIsGround;
	[HideInInspector] public bool jumping = false;

	private Transform groundCheck;	
	[HideInInspector] public bool grounded = false;		
	public bool facingRight = true;	


	private float groundedRadius = .2f;

	// Use this for initialization
	void Awake () {
		behavior = GetComponent<Behavior>();
		// Needs a child named GroundCheck, whose position FixedUpdate reads.
		groundCheck = transform.Find("GroundCheck");

	}
	
	// Update is called once per frame
	void Update () {
		// The tree advances once per rendered frame through this call.
		BehaviorManager.instance.Tick(behavior);
	}

	void FixedUpdate () {
		// Grounded when any collider on the whatIsGround layers lies within 0.2 units of the
		// GroundCheck point.
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
		anim.SetBool("Ground", grounded);
		anim.SetFloat("Speed", Mathf.Abs(rigidbody2D.velocity.x));
		anim.SetFloat("vSpeed", rigidbody2D.velocity.y);
	}

	public void UpdateFlip()
	{
		// Zero horizontal velocity keeps the current facing.
		if(rigidbody2D.velocity.x > 0 && !facingRight) {
			SetFlip(true);
		} else if (rigidbody2D.velocity.x < 0 && facingRight) {
			SetFlip(false);
		}
	}

	public void SetFlip(bool facingRight) {
		this.facingRight = facingRight;
		Vector3 temp = transform.localScale;
		if(facingRight) {
			temp.x = 1;
		} else {
			temp.x = -1;
		}
		transform.localScale = temp;
	}

}
