/*
 * Plays the configured MasterAudio group at this transform whenever its trigger is entered by a
 * collider that carries a WeaponSoundEmitter.
 */
using UnityEngine;

namespace Combat {
	public class WeaponSoundReceiver : MonoBehaviour {
		
		[SerializeField]
		private string masterAudioGroupName;
		
		void OnTriggerEnter2D(Collider2D other) {
			var emitter = other.GetComponent<WeaponSoundEmitter>();
			if (emitter != null) {
				MasterAudio.PlaySound3DAndForget(masterAudioGroupName, transform);
			}
		}
	}
}
