/*
 * A registry of GameObjects grouped by EntityType. Every added object also goes into listAll, so
 * callers can ask for one group or for everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityTypeApi : MonoBehaviour
{

	[SerializeField] List<GameObject> listAll;

	List<GameObject> listNeutral;
	List<GameObject> listEnemy;
	List<GameObject> listFriendly;

	void Awake()
	{
		// Replaces anything set in the inspector, so every list starts empty.
		listAll = new List<GameObject>();

		listNeutral = new List<GameObject>();
		listEnemy = new List<GameObject>();
		listFriendly = new List<GameObject>();
	}

	/// <summary>
	/// Returns the live internal list, so callers see later changes and their own edits change the
	/// registry. A type outside the three named ones gets listAll.
	/// </summary>
	public List<GameObject> GetType(EntityType type)
	{
		if(type == EntityType.friendly) return listFriendly;
		else if(type == EntityType.enemy) return listEnemy;
		else if(type == EntityType.neutral) return listNeutral;
		else return listAll;
	}

	public void AddType(GameObject target, EntityType type)
	{
		if(type == EntityType.friendly) listFriendly.Add(target);
		else if(type == EntityType.enemy) listEnemy.Add(target);
		else if(type == EntityType.neutral) listNeutral.Add(target);

		// Added to listAll whatever the type, so an object with another type value lives only
		// there.
		listAll.Add(target);
	}

	public void RemoveType(GameObject target, EntityType type)
	{
		if(type == EntityType.friendly) listFriendly.Remove(target);
		else if(type == EntityType.enemy) listEnemy.Remove(target);
		else if(type == EntityType.neutral) listNeutral.Remove(target);

		// List.Remove drops only the first match, so an object added twice needs two removals.
		listAll.Remove(target);
	}

}
