/*
 * Component holding a string key that Torch and TimeTracker use for PlayerPrefs storage.
 */
using UnityEngine;

public class UniqueIdentifierAttribute : PropertyAttribute {}

public class UniqueId : MonoBehaviour {
	[UniqueIdentifier]
	public string uniqueId;
}
