using UnityEngine;
using BehaviorDesigner.Runtime;

/// <summary>
/// Ticks the attached Behavior from this object's own Update.
/// </summary>
public class BehaviorManagerTick : MonoBehaviour {
	Behavior behavior;

	void Awake()
	{
		// This script has to be called after Behavior
		this.behavior = GetComponent<Behavior>();
	}

	void Update()
	{
		// Needs Awake to have already found the Behavior component.
		BehaviorManager.instance.Tick(this.behavior);
	}
}
