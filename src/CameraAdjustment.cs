/*
 * When the Player-tagged object enters this trigger, asks the main camera to blend to this offset
 * and zoom over duration.
 */
using UnityEngine;

public class CameraAdjustment : MonoBehaviour {
	Camera cam;
	Camera2DFollow camAPI;

	public Vector2 offset;
	public float zoom = 5;
	public float duration = 1;

	void Start () {
		cam = Camera.main;
		camAPI = cam.GetComponent<Camera2DFollow>();
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Player") {
			camAPI.SetAdjustment(offset, zoom, duration);
		}
	}
}
