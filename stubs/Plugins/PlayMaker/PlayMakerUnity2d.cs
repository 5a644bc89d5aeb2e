// Stand-in for PlayMaker's PlayMakerUnity2d: keeps the last 2D raycast hit of each FSM, as the
// 2D raycast actions record it.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public static class PlayMakerUnity2d
{
	static readonly Dictionary<Fsm, RaycastHit2D> lastRaycastHits = new Dictionary<Fsm, RaycastHit2D>();

	public static void RecordLastRaycastHitInfo(Fsm fsm, RaycastHit2D info)
	{
		lastRaycastHits[fsm] = info;
	}
}
