using UnityEngine;

/// <summary>
/// While enabled, holds the body on the vertical axis it stood on when enabled, so the spring of
/// a floating body only bobs it up and down.
/// </summary>
public class AxisLock : MonoBehaviour {
	private float lockedX;

	void OnEnable() {
		lockedX = transform.position.x;
	}

	void FixedUpdate() {
		Vector3 pos = transform.position;
		pos.x = lockedX;
		transform.position = pos;
		rigidbody2D.velocity = new Vector2(0f, rigidbody2D.velocity.y);
	}
}
