using UnityEngine;

/// <summary>
/// Restores magic to the parent's StatsPlayer over a fixed 2 seconds, in the same way HealPlayer
/// heals. Setup is private, but SendMessage can still call it.
/// </summary>
public class PlayerGainMana : MonoBehaviour {
	private float duration = 2f;

	private StatsPlayer stats;
	private float elapsedTime;
	
	private int regenTotal;
	private float regenPool;
	private float pointsGiven;
	
	private void Setup(float magicPercent) {
		stats = transform.parent.GetComponent<StatsPlayer>();
		// Max magic 80 and magicPercent 0.25 give a regenTotal of 20.
		regenTotal = Mathf.RoundToInt(stats.currentStats.magic * magicPercent);
	}
	
	void Update () {
		
		// Stops once duration has passed, or once the player is dead.
		if(elapsedTime > duration || stats.health <= 0) {
			Destroy(gameObject);
		}
		
		elapsedTime += Time.deltaTime;
		regenPool = Mathf.Lerp(0, regenTotal, elapsedTime/duration);		
		// Whole points are given as the pool grows, and the fraction left over carries into later
		// frames.
		if(regenPool - pointsGiven >= 1) {
			stats.ReceiveMagic((int)(regenPool - pointsGiven));
			pointsGiven += (int)(regenPool - pointsGiven);
		}
	}
}
