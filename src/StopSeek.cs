/*
 * Action that logs a deprecation message at wake and succeeds on every update.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class StopSeek : BehaviorDesigner.Runtime.Tasks.Action {
	public override void OnAwake() {
		Debug.Log("Deprecated, use new pathfinding library instead");
	}

	public override TaskStatus OnUpdate() {
		return TaskStatus.Success;
	}
}
