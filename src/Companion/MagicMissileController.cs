/*
 * Spawns missile prefabs at an origin point. When the behavior tree's "magicMissileTarget"
 * variable holds a transform, it gives each missile an offset and a speed. Both values are drawn
 * round-robin from pools filled once in Awake. The two pools are the same length (poolVariations)
 * but keep separate counters, so consecutive missiles step through matching offset and speed
 * pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;

namespace Companion {
	public class MagicMissileController: MonoBehaviour {

		[SerializeField] private GameObject missilePrefab;
		[SerializeField] private Behavior ai;
		[SerializeField] private Transform missileOrigin; 
        public int missileCount = 3;

		[Tooltip("How many random variations of properties to generate for missile curves")]
        [SerializeField] private int poolVariations = 11;

		//Store a pool of random values for missile properties
		private List<Vector3> offset = new List<Vector3>();
		/// <summary>
		/// Starts at -1 so the first GetOffset call increments it to index 0.
		/// </summary>
		private int offsetCounter = -1;
        private List<float> speed = new List<float>();
		private int speedCounter = -1;

        private void Awake() {
        	for(var x = 0; x < poolVariations; x++) {
        		// Only the y component varies, between -6 and 6; x and z stay zero.
        		offset.Add(new Vector3(0, UnityEngine.Random.Range(-6f, 6f), 0));
        		speed.Add(UnityEngine.Random.Range(7f, 14f));
        	}
        }

        public void FireMissile() {
        	var sharedTransform = ai.GetVariable("magicMissileTarget") as SharedTransform;
        	var missile = Instantiate(missilePrefab) as GameObject;
        	missile.transform.position = missileOrigin.position;
        	// With a null target the missile is still spawned, but Setup is not called and no pool
        	// values are consumed.
        	if(sharedTransform.Value != null) {
        		missile.GetComponent<MagicMissileMover>().Setup(GetOffset(), GetSpeed(), sharedTransform.Value.gameObject);
        	}
        }

        private Vector3 GetOffset() {
        	// Wraps back to -1 after the last index; with poolVariations at 11, index 10 is
        	// followed by index 0.
        	if(offsetCounter >= poolVariations-1) { offsetCounter = -1; }
        	offsetCounter++;
        	return offset[offsetCounter];
        }

        private float GetSpeed() {
        	if(speedCounter >= poolVariations-1) { speedCounter = -1; }
        	speedCounter++;
        	return speed[speedCounter];
        }
	}


}
