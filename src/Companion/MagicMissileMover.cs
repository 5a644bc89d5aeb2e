/*
 * Drives one spawned missile. Setup writes speed, offset and target into the PlayMaker FSM
 * variables, then enables the FSM. The hit box callback turns an impact into a burst effect, a
 * change of sound and a delayed self-destroy. The delay lets the burst particles finish before the
 * object is removed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Companion {

	public class MagicMissileMover : MonoBehaviour {

		[Tooltip("How long to wait before calling destroy when complete (for finishing particle effects)")]
		[SerializeField] private float destroyDelay;
		[SerializeField] private ParticleSystem moverGraphic;
		[SerializeField] private ParticleSystem burstGraphic;
		[SerializeField] private GameObject light;
		[SerializeField] private HitBox hitBox;
		[SerializeField] private PlayMakerFSM fsm;

        private void Awake() {
        	// Awake runs during Instantiate, so the impact callback is wired before the spawner
        	// calls Setup.
        	hitBox.callback = MissileImpact;
        }

        private void Start() {
			MasterAudio.PlaySound3DAndForget("missile_shoot", transform);
        }

        private void MissileImpact() {
        	hitBox.disabled = true;
        	moverGraphic.enableEmission = false;
        	burstGraphic.gameObject.SetActive(true);
        	light.SetActive(false);
			// The flight sound is stopped on this transform before the impact sound plays, so the
			// two never overlap.
			MasterAudio.StopSoundGroupOfTransform(transform, "missile_shoot");
			MasterAudio.PlaySound3DAndForget("missile_pop", transform);

        	StartCoroutine(DestroyDelay());
        }

        private IEnumerator DestroyDelay() {
        	// destroyDelay is set in the inspector; a value of zero destroys the object on the
        	// next frame the coroutine resumes.
        	yield return new WaitForSeconds(destroyDelay);
        	Destroy(gameObject);
        }

        public void Setup(Vector3 offset, float speed, GameObject target) {
        	// All three variables are written before the FSM is enabled, so it starts with them
        	// already in place.
        	fsm.FsmVariables.GetFsmFloat("speed").Value = speed;
        	fsm.FsmVariables.GetFsmVector3("offset").Value = offset;
        	fsm.FsmVariables.GetFsmGameObject("target").Value = target;
        	fsm.enabled = true;
        }

	}
}
