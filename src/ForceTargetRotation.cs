using UnityEngine;

/*
A bit of a workaround for NavMesh facing direction updates. Some objects 
should have their rotation vector forcefully set at LateUpdate since the AI
influences rotation
*/
public class ForceTargetRotation : MonoBehaviour {
	private float correctRotation;
	private bool stopRotation;
	[Tooltip("You must specify the target you wish to rotate (should be a child of this object)"), SerializeField]
	private Transform rotateTarget;

	/// <summary>
	/// Runs after the AI has set the rotation this frame, and overwrites it with the locked angle.
	/// </summary>
	private void LateUpdate() {
		if(stopRotation) {
			// Reads the world angle but writes it back as a local angle, so the two match only
			// while the parents are not rotated.
			correctRotation = rotateTarget.eulerAngles.z;
			stopRotation = false;
		}
		// Until ForceRotation is first called, the locked angle is 0.
		rotateTarget.localRotation = Quaternion.Euler(0, 0, correctRotation);
	}

	/*
	Tells objcet to lock in rotation, only can be called by animations 
	(typically called on first frame of small animations)
	*/
	public void ForceRotation() {
		stopRotation = true;
	}
}
