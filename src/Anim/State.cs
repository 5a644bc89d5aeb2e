/*
 * Serializable pair of an Animator state name and layer that plays that state and reports
 * completion once the layer has left it, with a null Animator counting as complete.
 */
using System;
using UnityEngine;

namespace Anim {
	[Serializable]
	public class State {
		
		[Tooltip("Name of the state to play")]
		public string state;
		
		[Tooltip("Layer of the state to play")]
		public int layer;
		
		public void Play(Animator anim) {
			if (anim != null && !string.IsNullOrEmpty(state)) {
				anim.Play(state, layer);
			}
		}
		
		public bool IsComplete(Animator anim) {
			if (anim == null) {
				return true;
			}
			
			// Complete means the layer's current state is any state other than the named one.
			return !anim.GetCurrentAnimatorStateInfo(layer).IsName(state) ;
		}
	}
}
