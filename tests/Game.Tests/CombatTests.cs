using UnityEngine;
using Xunit;

// Hits between the game's attacks and what has Stats, through the frame loop's physics.
public class CombatTests : EngineTest
{
	[Fact]
	public void AFireballFliesPastObjectsAndBurnsTheFirstEntityItHits()
	{
		StatsTests.Shared();
		Stats crate = Target("Crate", 1f, EntityType.Object);
		Stats spider = Target("Spider", 3f, EntityType.neutral);
		GameObject prefab = Prefabs.Asset("Fireball");
		prefab.AddComponent<Rigidbody2D>().gravityScale = 0f;
		prefab.AddComponent<CircleCollider2D>().isTrigger = true;
		prefab.AddComponent<Fireball>();

		GameObject fireball = (GameObject)Object.Instantiate(prefab);
		fireball.SendMessage("Setup", 12);
		Loop.Frames(30);
		Assert.Equal(30, crate.health);
		Assert.Equal(18, spider.health);
		Assert.True(spider.fire);
		Assert.True(fireball == null);
	}

	static Stats Target(string name, float x, EntityType type)
	{
		GameObject target = new GameObject(name);
		target.tag = "Neutral";
		target.transform.position = new Vector3(x, 0f, 0f);
		target.AddComponent<BoxCollider2D>();
		Stats stats = target.AddComponent<Stats>();
		stats.type = type;
		stats.health = 30;
		return stats;
	}
}
