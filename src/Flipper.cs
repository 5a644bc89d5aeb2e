/*
 * Flips a graphics transform left or right through the sign of its x scale, and tracks the facing
 * in facingRight.
 */
using UnityEngine;

public class Flipper : MonoBehaviour {
	[Tooltip("Should point at the graphics layer you wish to flip"), SerializeField]
	private Transform target;
	[HideInInspector]
	public bool facingRight;

	void Awake() {
		UpdateDirection();
	}
	
	public bool Flip(bool facingRight) {
		if(facingRight == this.facingRight) {
			return this.facingRight;
		}

		this.facingRight = facingRight;
		Vector3 scale = target.localScale;
		// The x scale becomes exactly 1 or -1, so any other x magnitude is lost.
		scale.x = facingRight ? 1 : -1;
		target.localScale = scale;

		return facingRight;
	}

	public bool Flip() {
		return Flip(facingRight == false);
	}

	//Made to support both Transform and Vector3 
	public void FaceTarget(Transform t) {
		FaceTarget(t.position);
	}

	public void FaceTarget(Vector3 pos) {
		Vector3 dir = pos - target.position;
		// Equal x counts as not to the right, so the target turns left.
		Flip(dir.x > 0);
	}

	/*
	Gets the current heading of target
		RETURN: Int (-1 or 1)
	*/
	public int GetHeading() {
		return target.transform.localScale.x > 0 ? 1 : -1;
	}

	public void UpdateDirection() {
		facingRight = target.localScale.x > 0 ? true : false;
	}
}
