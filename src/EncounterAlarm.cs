/*
 * A child trigger that raises its parent EncounterContainer's alarm. It fires on any collider
 * entering, and also while one stays if the alarm is off. The alarm is raised only when the
 * container has targets and enemies left, and battle music starts on the first raise if
 * toggleMusic is set.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider2D))]
public class EncounterAlarm : MonoBehaviour
{
	EncounterContainer container;

	int targetLayer = 16;

	void Awake()
	{
		if(gameObject.layer != targetLayer)
		{
			gameObject.layer = targetLayer;

			Debug.LogWarning("Manually settings alarm layer to encounter, please manually set the layer type in the inspector");
		}

		container = transform.parent.GetComponent<EncounterContainer>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		TriggerAlarm();
	}

	void OnTriggerStay2D(Collider2D other)
	{
		// Retries while something stays inside, so an alarm dropped by the container can be raised
		// again.
		if(!container.Alarm) TriggerAlarm();
	}

	public void TriggerAlarm()
	{
		if(container.targets.Count > 0 && container.HasEnemies())
		{
			if(!container.Alarm && container.toggleMusic) container.musicManager.Play("BATTLEFIELD_COMBAT");
			container.Alarm = true;
		}
		container.DebugLog();
	}
}
