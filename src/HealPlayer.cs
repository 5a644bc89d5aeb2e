using UnityEngine;

/// <summary>
/// Heals the parent's StatsPlayer over healTime seconds. Setup, normally reached through
/// SendMessage, fixes the total from max health. Update then hands it out in whole points along a
/// linear ramp and removes itself when time runs out or the player dies.
/// </summary>
public class HealPlayer : MonoBehaviour {
	[SerializeField] private float healTime = 2f;

	private StatsPlayer stats;
	private float elapsedTime;
	
	private int healTotal;
	private float healthPool;
	private float healthGiven;

	public void Setup(float healPercent) {
		stats = transform.parent.GetComponent<StatsPlayer>();
		// For example, max health 200 and healPercent 0.25 give a healTotal of 50.
		healTotal = Mathf.RoundToInt(stats.currentStats.health * healPercent);
	}

	private void Update () {
		if(elapsedTime > healTime || stats.health <= 0) {
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs
			// once more.
			Destroy(gameObject);
		}
		
		elapsedTime += Time.deltaTime;
		// Lerp clamps its fraction to 1, so the pool never exceeds healTotal even when elapsedTime
		// passes healTime.
		healthPool = Mathf.Lerp(0, healTotal, elapsedTime/healTime);
		// Only whole points are given, and the fraction carries over. For example, with healTotal
		// 50 and healTime 2, at 0.1s the pool is 2.5, so 2 points are given and 0.5 waits.
		if(healthPool - healthGiven >= 1) {
			stats.ReceiveHealth((int)(healthPool - healthGiven));
			healthGiven += (int)(healthPool - healthGiven);
		}
	}
}
