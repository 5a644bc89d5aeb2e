/*
 * Lets the player grab and push a boulder. While the player is inside this trigger, pressing
 * Interact toggles a mode that turns off normal player input, makes the boulder's parent body
 * dynamic and joins it to the player with a DistanceJoint2D. While the mode is on, horizontal
 * input drives the player's velocity directly. The mode ends when the boulder or the player leaves
 * the ground.
 */
using UnityEngine;
using Rewired;

public class BoulderInteract : MonoBehaviour
{
	GameObject player;
	Platformer2DUserControl playerInput;
	PlatformerCharacter2D playerControl;
	InteractKey interact;

	[SerializeField]
	BoulderController ctrl;

	[SerializeField]
	bool on = false;

	bool monitorInput;

	DistanceJoint2D joint;

	Player p;

	[SerializeField]
	float dragSpeed = 2f;

	void Start()
	{
		p = ReInput.players.GetPlayer(0);
		// Looks for the player under _Shared, falling back to the name an instantiated clone gets.
		player = GameObject.Find("_Shared/Player");
		if (player == null) {
			player = GameObject.Find("_Shared/Player(Clone)");
		}

		playerInput = player.GetComponent<Platformer2DUserControl>();
		playerControl = player.GetComponent<PlatformerCharacter2D>();
		interact = transform.parent.Find("InteractKey").GetComponent<InteractKey>();

		joint = transform.parent.GetComponent<DistanceJoint2D>();
		joint.connectedBody = player.rigidbody2D;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag != "Player") {
			return;
		}

		monitorInput = true;
		interact.OnShow();
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag != "Player") {
			return;
		}

		monitorInput = false;
		interact.OnHide();
	}

	void EnableRoll()
	{
		playerInput.enabled = false;
		transform.parent.rigidbody2D.isKinematic = false;
		joint.enabled = true;

		on = true;
	}

	void DisableRoll()
	{
		playerInput.enabled = true;
		ctrl.UpdateMove();
		joint.enabled = false;

		on = false;
	}

	void ToggleOn()
	{
		if (on) {
			DisableRoll();
		} else {
			EnableRoll();
		}
	}

	void Update()
	{
		if (monitorInput && p.GetButtonDown("Interact")) {
			ToggleOn();
		}

		if (!on) {
			return;
		}

		PushBoulder(p.GetAxis("Horizontal"));

		if (!ctrl.grounded || !playerControl.grounded) {
			DisableRoll();
		}
	}

	void PushBoulder(float x)
	{
		// Only the x velocity is replaced, so gravity still governs the y component.
		player.rigidbody2D.velocity = new Vector2(x * dragSpeed, player.rigidbody2D.velocity.y);
	}
}
