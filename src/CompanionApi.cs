/*
 * Character whose physics step checks ground contact and drives its animator's grounded flag and
 * horizontal speed, using ground-check fields inherited from CharacterAPI.
 */
using UnityEngine;

public class CompanionApi : CharacterAPI {

	public string unlockAbility;

	void FixedUpdate () {
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
		anim.SetBool("grounded", grounded);
		anim.SetFloat("speedH", Mathf.Abs(rigidbody2D.velocity.x));
	}
}
