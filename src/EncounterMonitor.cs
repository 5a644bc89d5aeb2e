/*
 * Removes child enemies whose UniqueId is stored as true. On the first trigger entry by anything,
 * it switches on every Behaviour below it, and it never does so again.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(BoxCollider2D))]
public class EncounterMonitor : MonoBehaviour
{

	List<string> ids;
	bool on = true;

	void Awake()
	{
		UniqueId[] uniqueIds = gameObject.GetComponentsInChildren<UniqueId>();
		foreach(UniqueId child in uniqueIds)
		{
			bool isDead = PlayerPrefsExt.GetBool(child.uniqueId);
			if(isDead) Destroy(child.gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Enable();
	}

	public void Enable()
	{
		if(!on) return;

		// Turn on monitored group on, ensuring group stays off after victory (even with respawns)
		Behaviour[] children = gameObject.GetComponentsInChildren<Behaviour>(true);
		foreach(Behaviour child in children)
		{
			child.enabled = true;
		}

		// Stays false from here on, so later entries return early.
		on = false;
	}

}
