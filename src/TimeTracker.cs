/*
 * Loads accumulated time from PlayerPrefs under this object's UniqueId, then adds elapsed time to
 * timePassed in chunks once the counter exceeds 60 seconds.
 */
using UnityEngine;

public class TimeTracker : MonoBehaviour {

	public float timePassed;
	
	private UniqueId id;
	private float counter = 0;
	private float delay = 60;

	void Awake() {
		id = GetComponent<UniqueId>();
		timePassed = PlayerPrefs.GetFloat(id.uniqueId, 0);
	}
	
	void Update () {
		counter += Time.deltaTime;
		if (counter > delay) {
			timePassed += counter;
			counter = 0;
		}
	}
}
