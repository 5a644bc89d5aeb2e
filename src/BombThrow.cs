/*
 * Spawns a bomb here with the parent's scale, places it under the grandparent, then either
 * finishes the lob at once when dropping or lobs it toward the target.
 */
using UnityEngine;

public class BombThrow : MonoBehaviour {

	public GameObject bombPrefab;

	[Tooltip("Drop the bomb instead of throwing it")]
	[SerializeField] bool drop = false;

	public void Throw(Transform target = null) {

		GameObject bomb = (GameObject)Instantiate(bombPrefab, transform.position, Quaternion.identity);
		bomb.transform.localScale = transform.parent.localScale;
		bomb.transform.parent = transform.parent.parent;
		if (drop) {
			bomb.SendMessage("LobComplete");
		} else {
			bomb.SendMessage("Lob", target);
		}
	}
}
