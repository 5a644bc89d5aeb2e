/*
 * Gives a 2D particle a random sprite and a random launch velocity. It can keep re-applying that
 * speed on one or both axes every frame, and it destroys itself after lifetime seconds when
 * lifetime is positive.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(Rigidbody2D))]
public class Particle2d : MonoBehaviour {

	[SerializeField, Tooltip("How long to keep this particle alive before destroying. 0 will result in infinity")]
	private float lifetime;
	private float timePassed;

	private Sprite image;

	[SerializeField]
	private List<Sprite> spriteImages;
	
	// x access values
	[SerializeField]
	private float xVelocityMin;
	[SerializeField]
	private float xVelocityMax;
	[SerializeField, Tooltip("Random positive or negative applied to x value")]
	private bool xPolarity;
	[SerializeField, Tooltip("Constantly apply x axis speed")]
	private bool xConstantSpeed;

	[Header("X Axis")]
	private float xSpeed;
	
	// y access values
	[SerializeField]
	private float yVelocityMin;
	[SerializeField]
	private float yVelocityMax;
	[SerializeField, Tooltip("Random positive or negative applied to y value")]
	private bool yPolarity;
	[SerializeField, Tooltip("Constantly apply y axis speed")]
	private bool yConstantSpeed;

	[Header("Y Axis")]
	private float ySpeed;

	void Awake() {

		// apply random image
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		// The integer overload excludes the upper bound, so the index runs from 0 to Count minus
		// 1.
		int randomIndex = Random.Range(0, spriteImages.Count);
		sr.sprite = spriteImages[randomIndex];

		// gen x velocity
		xSpeed = Random.Range(xVelocityMin, xVelocityMax);
		// With polarity on, the sign flips about half the time, so a range of 2 to 4 gives either
		// 2 to 4 or -4 to -2.
		if (xPolarity && Random.value > .5f) {
			xSpeed *= -1f;
		}

		// gen y velocity
		ySpeed = Random.Range(yVelocityMin, yVelocityMax);
		if (yPolarity && Random.value > .5f) {
			ySpeed *= -1f;
		}
	}
	void Start() {
		// first jump, always
		ApplyVelocity(xSpeed, ySpeed);
	}

	// change velocity here
	private void ApplyVelocity(float x, float y) {
		rigidbody2D.velocity = new Vector2(x, y);
	}

	void Update() {
		// constatnt speed values
		if (xConstantSpeed && yConstantSpeed) {
			// Constant axes overwrite the rigidbody's value every frame, so gravity and collisions
			// cannot change them, while the other axis keeps its physics result.
			ApplyVelocity(xSpeed, ySpeed);
		}
		else if (xConstantSpeed) {
			ApplyVelocity(xSpeed, rigidbody2D.velocity.y);
		}
		else if (yConstantSpeed) {
			ApplyVelocity(rigidbody2D.velocity.x, ySpeed);
		}

		// aging
		timePassed += Time.deltaTime;
		if (lifetime > 0 && timePassed > lifetime) {
			Destroy(gameObject);
		}
	}
}
