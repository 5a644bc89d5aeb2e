/*
 * Stretches this BoxCollider2D to the parent collider's width and keeps its own height. It then
 * offsets the box so that its top edge sits half the parent's bounds height above this object's
 * origin.
 */
using UnityEngine;

public class TopWrapCollider : MonoBehaviour {

	void Start () {
		Transform parent = transform.parent;
		BoxCollider2D collider = GetComponent<BoxCollider2D>();
		collider.size = new Vector2(parent.collider2D.bounds.size.x, collider.size.y);
		float center = parent.collider2D.bounds.size.y / 2;
		float halfSpacing = collider.size.y / 2;
		collider.center = new Vector2(0, center - halfSpacing);
	}
}
