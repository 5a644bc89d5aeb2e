using UnityEngine;

public class NPCFollowTarget : MonoBehaviour {

	private float delay;
	[SerializeField]
	private float pollDelay = 0.3f; // in seconds

	[SerializeField]
	private float followThreshold = 3; // units away from target
	public GameObject followTarget; // who should follow?

	void Awake() {
		Debug.LogError("Deprecated, use new pathfinding library instead");
	}

	void Update() {
		// commit update cycle for follow ai
		delay -= Time.deltaTime;
		if (delay > 0 || followTarget == null) {
			return;
		}
		delay = pollDelay;

		// exit if we are close enough to keep target
		var dist = Vector3.Distance(this.transform.position, followTarget.transform.position);
		if (dist < followThreshold) {
			return;
		}
	}

}
