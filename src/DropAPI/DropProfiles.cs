/*
 * Holds named drop lists set in the inspector. Awake indexes them by id and publishes the
 * component through the static current, and DropSystem asks for a list by id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DropAPI
{

	[System.Serializable]
	public class Profile
	{
		public string id;

		[SerializeField] string desc;

		public List<DropItem> items;
	}

	public class DropProfiles : MonoBehaviour
	{
		public static DropProfiles current;

		[SerializeField] List<Profile> profileItems;

		Dictionary<string, Profile> profile = new Dictionary<string, Profile>();

		void Awake()
		{
			current = this;

			// Dictionary.Add throws on a repeated key, so each profile id must be unique.
			foreach (var profileItem in profileItems) { profile.Add(profileItem.id, profileItem); }
		}

		public List<DropItem> GetProfile(string id)
		{
			if(!profile.ContainsKey(id))
			{
				Debug.LogError("Drop profile " + id + " does not exist");
				// An unknown id returns null after logging an error.
				return null;
			}

			return profile[id].items;
		}
	}

}
