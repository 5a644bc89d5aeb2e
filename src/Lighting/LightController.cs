using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

namespace Lighting {
	/// <summary>
	/// Cycles the light through timed profiles, or holds one fixed profile. Durations are scaled by
	/// transitionMultiplier, so a cycle duration of 2 lasts 120 seconds at the default of 60.
	/// </summary>
	public class LightController : MonoBehaviour {

		private Vector3 posOffset = new Vector3(0, 3, 0);
		private Light lighting; 
		private Dictionary<string,Source> sourceTable = new Dictionary<string, Source>();
		private int cycleIndex;

		[SerializeField] private float transitionMultiplier = 60;
		[SerializeField] private List<Source> source;
		[SerializeField] private List<Cycle> cycle;
		[SerializeField] private bool disableTimeCycle;

		private float changeDuration = 1; 		//How long the trnasition when the source changes.
		private Source current;
		private Source prev;
		private float totalCycleTime;
		private float timePassed;
		private float transitionDelay;
		private float changeCount;

	    /////////////////////////////////////////////////////////////////////////// Awake ~

		private void Awake () {
			lighting = GetComponentInChildren<Light>();

			//Make dictionary of source profiles
			for(var x = 0; x < source.Count; x++) {
				// Add throws on a duplicate key, so every source key must be unique.
				sourceTable.Add(source[x].key, source[x]);
			}

			//Calculate total cycle duration			
			for(var x = 0; x < cycle.Count; x++) {
				// This is the unscaled sum. UpdateProfile multiplies it by transitionMultiplier
				// before taking the modulo.
				totalCycleTime += cycle[x].duration;
			}

			// Reset reads cycle[0], so the cycle list must not be empty.
			Reset();
		}

	    /////////////////////////////////////////////////////////////////////////// Update ~

		private void Update () {
			// Time keeps accumulating even while the cycle is disabled, so a later UpdateProfile
			// can rejoin the cycle where the clock says it should be.
			timePassed += Time.deltaTime;

			if(disableTimeCycle) { return; }

			// The blend runs before the delay check, so the frame that switches cycles still
			// finishes blending the previous pair.
			TransitionCycle();
		    
		    transitionDelay -= Time.deltaTime;

		    if(transitionDelay >= 0) { return; }

		    //Update/Loop to next cycle
		    if(cycleIndex >= cycle.Count - 1) {
		    	cycleIndex = 0;
		    }
		    else {
		    	cycleIndex++;
		    }

		   SetCycle(cycle[cycleIndex]);
		   return;
		}

	    /////////////////////////////////////////////////////////////////////////// Transition Cycle ~

		//Modify lighting based on delay, change duration and change count.
		private void TransitionCycle () {
		    // A null prev means no blend is in progress, either because it finished or because a
		    // fixed profile was applied.
		    if(prev == null) { return; }

		    // The blend always lasts changeDuration*transitionMultiplier seconds (60 by default),
		    // whatever the cycle length is. lerpX goes past 1 on the last frame, and the Lerp
		    // calls clamp it.
		    var lerpX = changeCount/(changeDuration*transitionMultiplier);
		    lighting.intensity = Mathf.Lerp(prev.intensity, current.intensity, lerpX);
		    lighting.color = Color.Lerp(prev.color, current.color, lerpX);
		    changeCount += Time.deltaTime;

		    if(lerpX < 1) { return; }

		    // Clearing prev stops the lerp from running again on later frames.
		    prev = null;
		}
		
	    /////////////////////////////////////////////////////////////////////////// Set Cycle: [Object] source

		//Appply light profile from Scriptable Object
		public void SetCycle(Cycle cycle) {
			// On the first call current is still null, so prev stays null and the first profile
			// shows without a blend.
			prev = current; 

			//Look up source object based on id
			current = sourceTable[cycle.sourceKey];

			// Counts down in seconds until Update moves to the next cycle.
			transitionDelay = cycle.duration * transitionMultiplier;
			changeCount = 0; 
		}

	    /////////////////////////////////////////////////////////////////////////// Set Cycle: [string] profile id ~

		//Appply light profile from id string
		public void SetCycle(string id) {
			// Applies instantly with no blend, and cancels any blend in progress.
			prev = null;
			current = sourceTable[id];
		    lighting.intensity = current.intensity;
		    lighting.color = current.color;
		}

	    /////////////////////////////////////////////////////////////////////////// Reset ~

		private void Reset () {
			cycleIndex = 0;   	//Begin the cycle
			SetCycle(cycle[0]);
		}

	    /////////////////////////////////////////////////////////////////////////// Set Position ~

		//Applies position offset for better scene center
		public void SetPos (Vector3 newPos) {
			transform.position = posOffset + newPos; 
		}


	    /////////////////////////////////////////////////////////////////////////// UpdateProfile ~

		//Update to a specific light profile based on position of LightController 
		public void UpdateProfile(string profile) {
			//Apply constant profile based on exact id string
			if(profile != string.Empty && profile != null) {
				disableTimeCycle = true;				//Disable time based changes
				SetCycle(profile);						//Set profile to sepcified state
			}

			//Otherwise, fallback to a time based cycle
			else {
				//Get fraction of the entire time cycle
				var currentCycleTimePassed = timePassed % (totalCycleTime*transitionMultiplier);
				disableTimeCycle = false;				//Enable time based changes

				//Efficiently find the correct current cycle based on timePassed, totalCycleTime and durations summed until the index
				var summedTotalTimePerCycle = 0.0f;		//Total time summed for comparison below.
				// If no cycle matches (for example when totalCycleTime is 0), nothing is applied.
				for(var x = 0; x < cycle.Count; x++) {
					summedTotalTimePerCycle += (cycle[x].duration)*transitionMultiplier;

					//When index found, change to that profile and delay until next change
					if(currentCycleTimePassed < summedTotalTimePerCycle) {
						//Set new source profile
						SetCycle(cycle[x].sourceKey);

						//Update timing params
						prev = null;
						cycleIndex = x;
						// The cycle lasts what the clock leaves of it: with the sum at 60 and 20
						// passed, 40.
						transitionDelay = summedTotalTimePerCycle - currentCycleTimePassed;
						break;
					}
				}
		    }

		}

	//END LightController
	}

}
