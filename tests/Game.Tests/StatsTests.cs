using UnityEngine;
using Xunit;

// The player's stats: its StatsPlayer among the shared APIs it looks up, run by the frame loop.
public class StatsTests : EngineTest
{
	// What Stats look up when they wake and start; the experience API is only held for later
	// hits, so a bare object stands for it.
	internal static void Shared()
	{
		GameObject shared = new GameObject("_Shared");
		new GameObject("ExperienceApi").transform.parent = shared.transform;
		new GameObject("EntityTypeApi").AddComponent<EntityTypeApi>().transform.parent = shared.transform;
	}

	// The tagged player, with the combat API its Start looks up.
	internal static StatsPlayer Player()
	{
		Shared();
		new GameObject("CombatApi(Clone)").AddComponent<CombatApi>();
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		return player.AddComponent<StatsPlayer>();
	}

	[Fact]
	public void ThirtyAMinuteRegeneratesOnePointInJustOverTwoSeconds()
	{
		StatsPlayer player = Player();
		player.currentStats.health = 100;
		player.currentStats.magic = 100;
		player.currentStats.healthRegen = 30;
		player.currentStats.magicRegen = 30;
		Loop.Frame();
		player.health = 40;
		player.magic = 20;

		Loop.Frames(110);
		Assert.Equal(40, player.health);
		Loop.Frames(20);
		Assert.Equal(41, player.health);
		Assert.Equal(21, player.magic);
	}
}
