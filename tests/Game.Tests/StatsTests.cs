using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Advanced.Pathfinding;
using UnityEngine;
using Xunit;

// The player's stats: its StatsPlayer among the shared APIs it looks up, run by the frame loop.
public class StatsTests : EngineTest
{
	[Fact]
	public void ThirtyAMinuteRegeneratesOnePointInJustOverTwoSeconds()
	{
		StartGame();
		StatsPlayer player = PlayerAPI.current.GetComponent<StatsPlayer>();
		player.health = 40;
		player.magic = 20;

		Loop.Frames(110);
		Assert.Equal(40, player.health);
		Loop.Frames(20);
		Assert.Equal(41, player.health);
		Assert.Equal(21, player.magic);
	}

	// An enemy's FSM bites the player: the hit pushes it away from the enemy, gives defense
	// experience and begins combat, and the player's tree records the health and plays its hurt.
	[Fact]
	public void AnEnemysBiteKnocksThePlayerBackBeginsCombatAndHurtsIt()
	{
		StartGame();
		GameObject player = PlayerAPI.current.gameObject;
		GameObject grat = new GameObject("Grat");
		grat.tag = "Enemy";
		grat.transform.position = new Vector3(-2f, 1f, 0f);
		grat.AddComponent<PlayMakerFSM>().Fsm.AddState("Bite", new HutongGames.PlayMaker.Actions.ReceiveDamage { target = player, damage = 15, force = new Vector2(40f, 0f), source = grat });
		Loop.Frames(3);
		Assert.Equal(85, player.GetComponent<StatsPlayer>().health);
		Assert.Equal(0.094f, player.GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.Equal(18, Skill.ExperienceApi.current.defenseExp);
		Assert.True(GameObject.Find("CombatApi(Clone)").GetComponent<CombatApi>().on);
		Assert.Equal(85, ((SharedInt)player.GetComponent<BehaviorTree>().GetVariable("prevHealth")).Value);
		Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Hurt"));
	}

	// A trap's FSM misses a rock, which has no Stats, and hits an NPC from its right: the NPC is
	// pushed left, its tree gives back 2 health and records it with its share of the most; a
	// killing hit is saved under the NPC's id.
	[Fact]
	public void AnNpcHitFromTheRightIsPushedLeftHealedByItsTreeAndItsDeathSaved()
	{
		StartGame();
		GameObject npc = new GameObject("Npc");
		npc.AddComponent<Rigidbody2D>().gravityScale = 0f;
		npc.AddComponent<UniqueId>().uniqueId = "NPC_1";
		Stats stats = npc.AddComponent<Stats>();
		stats.healthMax = 30;
		stats.health = 30;
		BehaviorTree tree = npc.AddComponent<BehaviorTree>();
		tree.SetVariable("prevHealth", new SharedInt());
		tree.SetVariable("share", new SharedFloat());
		SharedInt prevHealth = new SharedInt { Name = "prevHealth" };
		GetHealth share = Prefabs.Set(Prefabs.Set(new GetHealth(), "trans", (SharedTransform)npc.transform), "getPercent", true);
		Prefabs.Set(share, "storeResult", new SharedFloat { Name = "share" });
		tree.RootTask = new Selector { Children = {
			new Sequence { Children = { new LostHealth { prevHealth = prevHealth }, Prefabs.Set(new GiveHealth(), "health", (SharedInt)2), new UpdateHealth { prevHealth = prevHealth }, share } },
			new UpdateHealth { prevHealth = prevHealth }
		} };
		npc.AddComponent<BehaviorManagerTick>();
		Loop.Frame();

		GameObject trap = new GameObject("Trap");
		trap.transform.position = new Vector3(1f, 0f, 0f);
		HutongGames.PlayMaker.Fsm fsm = trap.AddComponent<PlayMakerFSM>().Fsm;
		fsm.AddState("Miss", new HutongGames.PlayMaker.Actions.ReceiveDamage { target = new GameObject("Rock"), damage = 5, force = new Vector2(40f, 0f), source = trap }).AddTransition("FINISHED", "Hit");
		fsm.AddState("Hit", new HutongGames.PlayMaker.Actions.ReceiveDamage { target = npc, damage = 5, force = new Vector2(40f, 0f), source = trap });
		Loop.Frames(3);
		Assert.Equal(27, stats.health);
		Assert.Equal(-0.8f, npc.GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.Equal(27, ((SharedInt)tree.GetVariable("prevHealth")).Value);
		Assert.Equal(0.9f, ((SharedFloat)tree.GetVariable("share")).Value, 3);

		stats.ReceiveDamage(30, Vector2.zero, trap.transform);
		Assert.True(PlayerPrefsExt.GetBool("NPC_1", false));
	}
}
