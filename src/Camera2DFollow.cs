/*
 * Follows a target with a smoothed, look-ahead camera kept inside the rectangle given by minXY and
 * maxXY. The static current field points at the latest instance. SetTarget snaps to a new target.
 * SetTargetPan clears the look-ahead and, through SetAdjustment's defaults, blends the offset to
 * zero and the size to 5 over one second. The RunAdjustment coroutine changes offsetPos and the
 * orthographic size, and Update reads them every frame when it computes the damped position. Start
 * needs target to be set already.
 */
using UnityEngine;

public class Camera2DFollow : MonoBehaviour {

	// Allows other scripts to have a static method to access this one
	public static Camera2DFollow current;

	public Transform target;
	public Vector3 offsetPos;
	public Vector3 boundaryPos;
	public Vector3 boundarySize;
	private float offsetZ;
	private Vector3 lastTargetPosition;
	private Vector3 currentVelocity;
	private Vector3 lookAheadPos;
	public Vector2 minXY;
	public Vector2 maxXY;

	// How lagged is the camera?
	public float damping = 3f;

	// How much do we look ahead?
	public float lookAheadFactor = 3f;

	// Distance change until looking ahead
	public float lookAheadMoveThreshold = .03f;

	// How far ahead do we look?
	public float lookAheadWeight = .05f;

	void Awake () {
		// Set the current static method to this script
		current = this;

		if (offsetPos.z != 0) {
			Debug.LogError("Do not set the camera offsetPos z to anything other than 0. Causes exponential number error.");
		}
	}

	void Start () {
		ResetTarget();
	}

	public void SetTargetPan(Transform newTarget) {
		lookAheadPos = new Vector3(0, 0, 0);
		SetAdjustment();
		target = newTarget;
	}

	public void SetTarget(Transform newTarget) {
		transform.position = new Vector3(newTarget.position.x, newTarget.position.y, transform.position.z) + offsetPos;
		target = newTarget;
		ResetTarget();
	}

	void ResetTarget() {
		lookAheadPos = lookAheadFactor * Vector3.right;
		// offsetZ keeps the camera's starting depth distance from the target, so following never
		// changes that z gap.
		offsetZ = (transform.position - target.position).z;
		var aheadTargetPos =  target.position + offsetPos + lookAheadPos + Vector3.forward * offsetZ;
		transform.position = aheadTargetPos;
		lastTargetPosition = target.position;

		// Detaching makes the camera move only in world space, no longer carried by a former
		// parent.
		transform.parent = null;
	}

	public void SetAdjustment(Vector2 offset = new Vector2(), float zoom = 5, float duration = 1f) {
		// Stopping by name cancels a blend started with the string overload, so a new call starts
		// from the current values.
		StopCoroutine("RunAdjustment");

		var start = new Vector3(offsetPos.x, offsetPos.y, camera.orthographicSize);
		var end = new Vector3(offset.x, offset.y, zoom);
		var parms = new object[] { duration, start, end };

		if (duration > 0) {
			StartCoroutine("RunAdjustment", parms);
		} else {
			offsetPos.x = offset.x;
			offsetPos.y = offset.y;
			camera.orthographicSize = zoom;
			// With no duration, the values apply at once and the camera snaps to the Player-tagged
			// object.
			SetTarget(GameObject.FindGameObjectWithTag("Player").transform);
		}
	}

	System.Collections.IEnumerator RunAdjustment(object[] parms) {
		float elapsedTime = 0;
		float duration = (float)parms[0];
		Vector3 start = (Vector3)parms[1];
		Vector3 end = (Vector3)parms[2];

	    // The blend fraction is elapsedTime over duration; with a duration of 1, at 0.25 s the
	    // offset is a quarter of the way.
	    while (elapsedTime < duration) {
	    	offsetPos.x = Mathf.Lerp(start.x, end.x, (elapsedTime / duration));
	        offsetPos.y = Mathf.Lerp(start.y, end.y, (elapsedTime / duration));
			camera.orthographicSize = Mathf.Lerp(start.z, end.z, (elapsedTime / duration));
	        elapsedTime += Time.deltaTime;
	        yield return null;
	    }
	    // The last step lands on the end values.
	    offsetPos.x = end.x;
	    offsetPos.y = end.y;
	    camera.orthographicSize = end.z;
	}

	void Update () {
		float xMoveDelta = (target.position - lastTargetPosition).x;

		bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;

		if (updateLookAheadTarget) {
			float lookAheadTargetX = Mathf.Sign(xMoveDelta) * lookAheadWeight;
			// This works out to lookAheadPos.x plus or minus lookAheadWeight, clamped to
			// ±lookAheadFactor. With factor 3 and weight .05, x 2.95 moving right becomes 3, and x
			// 3 moving left becomes 2.95.
			float lookAheadTarget = Mathf.Lerp(lookAheadFactor * -1, lookAheadFactor, (lookAheadPos.x + lookAheadFactor + lookAheadTargetX) / (lookAheadFactor * 2));
			lookAheadPos = lookAheadTarget * Vector3.right;
		}

		//Follow
		var aheadTargetPos =  target.position + offsetPos + lookAheadPos + Vector3.forward * offsetZ;
		var newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref currentVelocity, damping);

		// Viewport/Bounds Correction 
		float camWidth = camera.orthographicSize * Screen.width / Screen.height;
		float camHeight = camera.orthographicSize;
		newPos.x = Mathf.Clamp(newPos.x, minXY.x + camWidth, maxXY.x - camWidth);
		newPos.y = Mathf.Clamp(newPos.y, minXY.y + camHeight, maxXY.y - camHeight);

		transform.position = newPos;

		// Stored after use, so the next frame's delta covers one frame of target motion.
		lastTargetPosition = target.position;
	}
}
