using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// Records the current health into prevHealth, optionally refilling it to healthMax first.
/// </summary>
public class UpdateHealth : Action {
	Stats stats;

	// Get and store the current health
	[Tooltip("Get and store the current health")]
	public SharedInt prevHealth;

	// Sets the unit's health to max health
	[Tooltip("Sets the unit's health to max health")]
	public SharedBool refreshHealth;

    public override void OnAwake()
    {
    	stats = transform.GetComponent<Stats>();
    }

    public override TaskStatus OnUpdate()
    {
    	if (refreshHealth.Value) {
    		stats.health = stats.healthMax;
    	}

    	// Stored after any refill, so a refresh makes prevHealth equal healthMax.
    	prevHealth.Value = stats.health;
    	return TaskStatus.Success;
    }
}
