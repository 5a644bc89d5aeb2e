/*
 * Destroys its parent object when a Player-tagged collider enters, but only after collectDelay
 * seconds have counted down in Update.
 */
using UnityEngine;

public class DropPickup : MonoBehaviour
{
	[SerializeField] string itemID;

	[SerializeField] float collectDelay = 1.0f;

	void OnTriggerEnter2D(Collider2D other)
	{
		if(collectDelay > 0) return;

		if(other.tag != "Player") return;

		Destroy(transform.parent.gameObject);
	}

	void Update()
	{
		collectDelay -= Time.deltaTime;
	}

	void OnDestroy()
	{
	}
}
