/*
 * Adds one serialized pause flag to the Play and IsComplete behavior inherited from State.
 */
using System;
using UnityEngine;

namespace Anim {
	[Serializable]
	public class StatePause : State {
		[Tooltip("Should the movement logic be paused until a new state is active? Be careful as this can cause an endless loop and lock your animator if used incorrectly.")]
		public bool pauseUntilStateChange;
	}
}
