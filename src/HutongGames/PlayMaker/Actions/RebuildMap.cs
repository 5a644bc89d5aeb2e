/*
 * Keeps the state active, checking every frame, until a scene object named "PathfinderMap(Clone)"
 * exists. It then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Pathfinding")]
	[Tooltip("Rebuilds the pathfinding map from scratch")]
	public class RebuildMap: FsmStateAction {
		public override void OnUpdate()
		{
			var map = GameObject.Find("PathfinderMap(Clone)");
			if (map != null)
				Finish();
		}
	}
	
}
