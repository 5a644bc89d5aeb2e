/*
 * Empty marker component; WeaponSoundReceiver plays its sound when a collider carrying it enters.
 */
using UnityEngine;

namespace Combat {
	public class WeaponSoundEmitter : MonoBehaviour {
	}
}
