/*
 * Creates one unrotated copy of the prefab at this object's position during Awake.
 */
using UnityEngine;

public class SpawnPrefab : MonoBehaviour {
	[SerializeField] private GameObject prefab;
	
	void Awake() {
		Instantiate(prefab, transform.position, Quaternion.identity);
	}
}
