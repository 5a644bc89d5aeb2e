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
		StartGame();
		Stats crate = Prefabs.Crate("crate-1", "GOLD", 1).GetComponent<Stats>();
		crate.transform.position = new Vector3(5f, 0.5f, 0f);
		Stats grat = Foe(8f);

		GameObject fireball = (GameObject)Object.Instantiate(Prefabs.Fireball(), new Vector3(3f, 0.5f, 0f), Quaternion.identity);
		fireball.SendMessage("Setup", 12);
		Loop.Frames(60);
		Assert.Equal(1, crate.health);
		Assert.Equal(18, grat.health);
		Assert.True(grat.fire);
		Assert.True(fireball == null);
	}

	[Fact]
	public void AVenomedHitBoxAddsThePoisonUntilItsLastUseEmptiesTheBeltSlot()
	{
		Prefabs.PotionSpidersVenom();
		StartGame();
		Equipment.PotionApi.current.AddPotion(0, "PotionSpidersVenom");
		GameObject hitBox = PlayerAPI.current.transform.Find("HitBox").gameObject;
		hitBox.SetActive(true);
		TriggerHitBox hits = hitBox.GetComponent<TriggerHitBox>();
		hits.damage = 5;
		Stats enemy = Foe(1.25f);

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
