using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleThrower : MonoBehaviour {

	// public setting - adjust on click
	[SerializeField]
	private bool throwOnEnable;
	[SerializeField] 
	private float headingX = 1f;
	[SerializeField, Tooltip("Over how long a period of time will items fade out")]
	private float fadeTime = 3.0f;
	[SerializeField, Tooltip("How long to wait before removing items from the scene. Leave at 0 to never cleanup")]
	private float cleanupDealy = 0f;
	[SerializeField, Tooltip("Vertical force applied")]
	private float verticalForce = 100f;

	void Start () {
		if (throwOnEnable) {
			Throw(headingX);
		}
	}

	public void Throw() {
		Throw(headingX);
	}
	public void Throw(float headingX) {
		
		// change parent to prevent being used with the explosion
		transform.parent = transform.parent.parent;
		
		// add force to each particle
		foreach (Transform t in transform) {
			// vertital and horizontal add 
			t.rigidbody2D.AddForce( new Vector2( (Random.Range(0f,150f) * headingX) * -1, verticalForce ) );
			
			// a nice spin :D
			t.rigidbody2D.AddTorque( Random.Range(1,20) * (Random.value > .5f ? 1 : -1) );
		}
		// clenup all paticles in heirarchy
		if (cleanupDealy != 0) {
			StartCoroutine(Cleanup(cleanupDealy, fadeTime));
		}
	}
	IEnumerator Cleanup(float delay, float fadeTime) {
		yield return new WaitForSeconds(delay);

		SpriteRenderer[] sprites = GetComponentsInChildren<SpriteRenderer>();

		float timer = 0;
		// Alpha drops from 1 to 0 over fadeTime, then the thrower and all its children are
		// destroyed. With fadeTime 3, alpha is 0.5 at 1.5 s.
		while (timer <= 1) {
			foreach (var s in sprites) {
				Color c = s.color;
				c.a = 1 - (timer*1);
				s.color = c;
			}
			
			// speed right here
			timer += Time.deltaTime / fadeTime;
			
			yield return null;
		}
		Destroy( gameObject );
	}
}
