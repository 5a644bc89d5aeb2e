using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Advanced.Npc;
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

	// The enemy that sees the player walks up and lunges by its facing into its swing: 5 damage
	// once a swing, combat on, and the blow pulls the enemy on after the player it knocks back.
	[Fact]
	public void AnEnemyStrikesThePlayerOnceASwingAndItsBlowPullsItOn()
	{
		StartGame();
		StatsPlayer player = PlayerAPI.current.GetComponent<StatsPlayer>();
		GameObject grat = Prefabs.Enemy("Grat", new Vector3(2.5f, 0.5f, 0f));
		Rigidbody2D body = grat.GetComponent<Rigidbody2D>();

		Loop.Frames(20);
		Assert.True(grat.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Attack"));
		Assert.Equal(-1.265f, body.velocity.x, 3);
		Assert.Equal(100, player.health);
		Loop.Frames(22);
		Assert.Equal(95, player.health);
		Assert.Equal(-0.152f, body.velocity.x, 3);
		Assert.True(GameObject.Find("CombatApi(Clone)").GetComponent<CombatApi>().on);
		// The blow knocks the player back a little; the enemy, still within reach, strikes in each
		// of its next two swings.
		Loop.Frames(66);
		Assert.Equal(85, player.health);
	}

	// The older attack task steps by the NPC's facing and strikes through a trigger hit box; a
	// target that close stops the NPC.
	[Fact]
	public void NpcAttackStrikesThroughATriggerHitBoxAndStopsCloseToItsTarget()
	{
		StartGame();
		StatsPlayer player = PlayerAPI.current.GetComponent<StatsPlayer>();
		GameObject grat = Prefabs.Enemy("Grat", new Vector3(-1f, 0.5f, 0f));
		GameObject strike = grat.transform.Find("Body/HitBox").gameObject;
		Object.DestroyImmediate(strike.GetComponent<HitBox>());
		strike.AddComponent<TriggerHitBox>().hitFriendly = true;
		NpcAttack attack = Prefabs.Set(Prefabs.Set(new NpcAttack(), "npcVelocity", new Vector2(1f, 0f)), "baseDamage", 4);
		grat.GetComponent<BehaviorTree>().RootTask = Prefabs.Set(attack, "animatorState", "Attack");

		Loop.Frame();
		Assert.Equal(1f, grat.GetComponent<Rigidbody2D>().velocity.x);
		Loop.Frames(4);
		Assert.Equal(96, player.health);
		Assert.Equal(0f, grat.GetComponent<Rigidbody2D>().velocity.x);
	}

	// A hit makes the wandering enemy flinch; the last one makes it play its death and go.
	[Fact]
	public void AnEnemyFlinchesAtAHitAndAtTheLastPlaysItsDeathAndGoes()
	{
		StartGame();
		GameObject grat = Prefabs.Enemy("Grat", new Vector3(15f, 0.5f, 0f));
		Stats stats = grat.GetComponent<Stats>();
		Animator anim = grat.GetComponent<Animator>();

		Loop.Frames(3);
		stats.ReceiveDamage(10, Vector2.zero, PlayerAPI.current.transform);
		Loop.Frames(2);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Hurt"));
		Loop.Frames(20);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
		Assert.Equal(20, ((SharedInt)grat.GetComponent<BehaviorTree>().GetVariable("prevHealth")).Value);
		stats.ReceiveDamage(20, Vector2.zero, PlayerAPI.current.transform);
		Loop.Frames(25);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Die"));
		Loop.Frames(35);
		Assert.False(grat.activeSelf);
	}
}
