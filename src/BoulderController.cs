/*
 * Tracks whether a boulder is grounded, using a circle overlap at its GroundCheck child. On each
 * change of that state it toggles physics: landing makes the body kinematic and disables and
 * clears the DamageBox, while leaving the ground reverses both.
 */
using UnityEngine;

public class BoulderController : MonoBehaviour
{
	[SerializeField]
	LayerMask whatIsGround;

	Transform groundCheck;
	public bool grounded = false;
	float groundedRadius = .2f;

	Transform damageBox;

	bool groundedPrev = true;

	void Awake()
	{
		groundCheck = transform.Find("GroundCheck");
		damageBox = transform.Find("DamageBox");
	}

	void FixedUpdate()
	{
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
	}

	/// <summary>
	/// Applies the current grounded state once; BoulderInteract calls this when the player lets go.
	/// </summary>
	public void UpdateMove()
	{
		if (grounded) {
			rigidbody2D.isKinematic = true;
		} else {
			rigidbody2D.isKinematic = false;
		}
	}

	void Update()
	{
		if (grounded && !groundedPrev) {
			groundedPrev = grounded;
			rigidbody2D.isKinematic = true;
			damageBox.gameObject.SetActive(false);
			damageBox.GetComponent<TriggerHitBox>().Clear();
		} else if (!grounded && groundedPrev) {
			groundedPrev = grounded;
			rigidbody2D.isKinematic = false;
			damageBox.gameObject.SetActive(true);
		}
	}
}
