/*
 * Keeps the player riding a moving platform. A non-box player collider staying in the trigger sets
 * a flag, and each physics step then copies stickTarget's vertical velocity onto the player while
 * keeping the player's horizontal velocity.
 */
using UnityEngine;

public class ElevatorStickyPlayer : MonoBehaviour
{

	[SerializeField] bool debug = false;

	[SerializeField] GameObject stickTarget;
	[SerializeField] bool playerDetected;
	[SerializeField] float playerOffset;

	GameObject player;
	SliderJoint2D slider;
	Vector3 pos;
	Vector2 vel;

	void Awake()
	{
		slider = GetComponent<SliderJoint2D>();
		player = GameObject.FindGameObjectWithTag("Player");
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if(other.tag != "Player" || other.GetType() == typeof(BoxCollider2D)) return;

		playerDetected = true;
	}

	void FixedUpdate()
	{
		StickPlayer();
		// Cleared every step, so the stick holds only while OnTriggerStay2D keeps reporting the
		// player.
		playerDetected = false;
	}

	void StickPlayer()
	{
		if(!playerDetected) return;

		vel = player.rigidbody2D.velocity;
		vel.y = stickTarget.rigidbody2D.velocity.y;
		player.rigidbody2D.velocity = vel;
		if(debug) Debug.Log("Player force positioned to platform");
	}
}
