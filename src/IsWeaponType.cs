/*
 * Conditional with an empty OnAwake whose OnUpdate always returns Success.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


public class IsWeaponType : Conditional {

	public override void OnAwake() {
		
	}

	public override TaskStatus OnUpdate() {

	return TaskStatus.Success;
	}
}
