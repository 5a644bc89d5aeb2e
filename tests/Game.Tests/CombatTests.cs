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

	[Fact]
	public void AVenomedHitBoxAddsThePoisonUntilItsLastUseEmptiesTheBeltSlot()
	{
		Prefabs.PotionSpidersVenom();
		StartGame();
		Equipment.PotionApi.current.AddPotion(0, "PotionSpidersVenom");
		Transform player = PlayerAPI.current.transform;
		GameObject hitBox = new GameObject("HitBox");
		hitBox.transform.parent = player;
		hitBox.transform.localPosition = new Vector3(1f, 0f, 0f);
		hitBox.AddComponent<BoxCollider2D>().isTrigger = true;
		TriggerHitBox hits = hitBox.AddComponent<TriggerHitBox>();
		hits.damage = 5;
		hits.hitEnemy = true;
		Prefabs.Set(hits, "playerBonusDamage", true);
		Stats enemy = Target("Grat", 0f, EntityType.enemy);
		enemy.tag = "Enemy";
		enemy.transform.position = hitBox.transform.position + new Vector3(0.5f, 0f, 0f);

		// Each swing lasts long enough for at least two fixed steps, a hit after the touch.
		for (int hit = 0; hit < 4; hit++) {
			Loop.Frames(3);
			hits.Clear();
		}
		Assert.Equal(30 - 3 * (5 + 3) - 5, enemy.health);
		Assert.Null(Equipment.PotionApi.current.potionBelt[0]);
	}
}
