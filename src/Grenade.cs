using UnityEngine;

public class Grenade : MonoBehaviour {
	[SerializeField]
	private GameObject emptyPrefab; //Used to provide a separate (lobbed) origin for grenade so it doesn't explode early
	private GameObject throwOrigin;
	private Transform explosion;
	[Tooltip("Fine tune the amount of applied torque"), SerializeField]
	private float throwSpin;
	private bool thrown;
	[Tooltip("Roll force applied after being thrown, x = push, y = push, z = spin"), SerializeField]
	private Vector3 rollForce;
	[Tooltip("Used to detect floor below target for throw position"), SerializeField]
	private LayerMask whatIsGround;
	private int direction;

	//Scale the amount of time it should take this item to land (decrease to 0 for an infinite speed)
	[Tooltip("Increase or decrease the amount of time it takes to throw this along a trajectory"), SerializeField]
	private float throwTimeFactor = 1f;
	//Scaler height of throws
	[Tooltip("Increase or decrease height of throws"), SerializeField]
	private float throwHeightFactor = 1f;
	//After how long should the grenade explode on the floor?
	[Tooltip("How long after ground contact does this item explode?"), SerializeField]
	private float fuseTime = 3f;

	void Awake() {
		// Looked up before Lob changes the hierarchy, and kept because the explosion is
		// re-parented later.
		explosion = transform.Find("Explosion"); //Since transform is moved, need pre-defined
	}

	//Throws the grenade in a wide parabolic motion to attempt to hit target
	private void Lob(Transform target) {
		//Disable physics
		rigidbody2D.isKinematic = true;
		Transform body = transform.Find("Body");

		// A target at the same x counts as being to the left, so the throw goes left.
		float distX = transform.position.x - target.position.x;
		//Player is to the right of target, throw left
		if(distX < 0) {
			direction = 1;
		}
		//Player is to the left of target, throw right
		else {
			direction = -1;
		}

		//Create a new origin at grenade position to use throwing with
		throwOrigin = Instantiate(emptyPrefab) as GameObject;
		throwOrigin.transform.position = transform.position;
		// The origin takes over the grenade's parent so the scale is kept, and the grenade then
		// moves as its child.
		throwOrigin.transform.parent = transform.parent; //Provide current scale to origin
		transform.parent = throwOrigin.transform; //Parent to origin
		
		// Both time and height grow linearly with distance, e.g. 8 units at factor 1 gives 8 s of
		// flight and 8 units of height.
		float distToTarget = Vector3.Distance(transform.position, target.position);
		float flightTime = distToTarget * throwTimeFactor;
		float jumpHeight = distToTarget * throwHeightFactor;

		//Apply a spin rotation
		rigidbody2D.AddTorque(throwSpin * direction);
		
		//Find ground height for target location
		float targetY;
		// Half the body height, so the landing point puts the bottom of the body on the surface.
		float itemHeight = body.renderer.bounds.size.y / 2;
		RaycastHit2D hit = Physics2D.Raycast(target.transform.position, -Vector2.up, Mathf.Infinity, whatIsGround);
		//Target is on the floor
		if(hit.collider != null) {
			targetY = hit.collider.bounds.max.y + itemHeight;
		}
		//Target is in the air
		else {
			// Without ground below, this requires the target to have a renderer.
			targetY = target.renderer.bounds.max.y + itemHeight; //Max = top pos; Center = Middle pos
		}
		
		//Y tween first half
		iTween.MoveBy(gameObject, iTween.Hash(
			"y", jumpHeight,
			"time", flightTime / 2f,
			"easeType", iTween.EaseType.easeOutQuad
		));
		//Y tween second half
		iTween.MoveBy(gameObject, iTween.Hash(
			"y", -jumpHeight,
			"time", flightTime / 2f,
			"delay", flightTime / 2f,
			"easeType", iTween.EaseType.easeInCubic,
			//Anything done after the trajectory has been completed
			"onComplete", "LobComplete"
		));
		//Spin body in a circle
		iTween.RotateAdd(body.gameObject, iTween.Hash(
			"z", throwSpin + Random.Range(0f, 360f), //Add some randomness to spin
			"time", flightTime,
			"easeType", iTween.EaseType.easeInCubic
		));
		//Move origin horizontally
		iTween.MoveTo(throwOrigin, iTween.Hash(
			"position", new Vector3(target.position.x, targetY, target.position.z),
			"time", flightTime,
			"easeType", iTween.EaseType.linear
		));
	}
	
	//Enable physics after lob complete
	private void LobComplete() {
		this.rigidbody2D.isKinematic = false;
		// The roll push and spin are mirrored by the throw direction.
		this.rigidbody2D.AddForce(new Vector2(direction * rollForce.x, rollForce.y));
		this.rigidbody2D.AddTorque(direction * rollForce.z);

		thrown = true; //Lob is complete, start counting down to explosion
	}

	void Update() {
		if(thrown) {
			//Attempt time count down
			fuseTime -= Time.deltaTime;
			//Time is up!
			if(fuseTime < 0) {
				//Was thrown
				if(transform.parent.name == emptyPrefab.name + "(Clone)") {
					explosion.transform.parent = transform.parent.parent; //Move explosion to grenade origin
					Destroy(transform.parent.gameObject); //Remove item
				}
				//On Ground
				else {
					explosion.transform.parent = transform.parent; //Move explosion to grenade origin
					Destroy(this.gameObject); //Remove item
				}
				//Activate explosion on current location
				explosion.transform.localEulerAngles = new Vector3(0, 0, 0);
				explosion.gameObject.SetActive(true);
			}
		}
	}
}
