/*
 * Action that finds the FireballEmitter child once at wake, then sends it a "Shoot" message on
 * every update and succeeds.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class PlayerFireball : Action {
	private Transform fireballEmitter;

	public override void OnAwake() {
		// Transform.Find matches a direct child by name; no match leaves the field null.
		fireballEmitter = transform.Find("FireballEmitter");
	}

	public override TaskStatus OnUpdate() {
		fireballEmitter.SendMessage("Shoot");
		return TaskStatus.Success;
	}
}
