/*
 * Animation events call PlayAudio with a sound group name, which plays once at this object's
 * position.
 */
using UnityEngine;

public class CoalCloneAnimatorEvents : MonoBehaviour {

	public void PlayAudio(string soundGroupName) {
		MasterAudio.PlaySound3DAndForget(soundGroupName, transform);
	}
}
