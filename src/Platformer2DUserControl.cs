using UnityEngine;

[RequireComponent(typeof (PlatformerCharacter2D))]
public class Platformer2DUserControl : MonoBehaviour {
	private PlatformerCharacter2D character;
	private bool attack, attackAlt, jump, jumpRelease, climb;

	void Awake()
	{
		character = GetComponent<PlatformerCharacter2D>();
	}
	
	/// <summary>
	/// Presses are latched in Update and consumed in FixedUpdate, which may run zero or several
	/// times per frame.
	/// </summary>
	void Update()
	{
		// Read the jump input in Update so button presses aren't missed.
		if (Input.GetButtonDown("Jump"))
			jump = true;

		if (Input.GetButtonDown("Fire1"))
			attack = true;

		if (Input.GetButtonDown("Fire2"))
			attackAlt = true;

		if (Input.GetButtonUp("Jump"))
			jumpRelease = true;
	}
	
	
	void FixedUpdate()
	{
		// Read the inputs.
		float h = Input.GetAxis("Horizontal");
		float v = Input.GetAxis("Vertical");
		// Any downward axis value, even a slight one, counts as crouch.
		bool crouch = v < 0 ? true : false;

		if (!climb) {
			// While climbing, jump and attack latches are still cleared below, so presses made
			// during a climb are dropped.
			character.Poll(h, attack, attackAlt, crouch, jump, jumpRelease);
		} else {
			character.Climb(h, v);
		}		

		// Reset the jump input once it has been used.
		jump = false;
		jumpRelease = false;
		attack = false;
		attackAlt = false;

	}

	public void SetClimb(bool newVal) {
		climb = newVal;
		if (climb) {
			// Kinematic removes gravity while climbing; Climb then sets velocity directly.
			character.GetComponent<Rigidbody2D>().isKinematic = true;
		} else {
			character.GetComponent<Rigidbody2D>().isKinematic = false;
		}
	}
}
