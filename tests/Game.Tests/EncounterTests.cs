using System.Collections.Generic;
using System.IO;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

// An encounter area with its enemy, whose behaviour tree follows the alarm.
public class EncounterTests : EngineTest
{
	[Fact]
	public void AnEnemysTreeSeesTheAlarmWhileThePlayerIsInTheEncounter()
	{
		StartGame();
		BehaviorTree tree = Prefabs.Encounter("encounter-enemy", 6f, 20f).transform.Find("Grat").GetComponent<BehaviorTree>();
		tree.SetVariable("alarm", new SharedBool());
		tree.RootTask = new Sequence { Children = {
			Prefabs.Set(new IsAlarmChanged(), "alarmStatus", new SharedBool { Name = "alarm" }),
			Prefabs.Set(new UpdateAlarmStatus(), "alarmStatus", new SharedBool { Name = "alarm" })
		} };
		Transform player = PlayerAPI.current.transform;
		SharedBool alarm = (SharedBool)tree.GetVariable("alarm");

		Loop.Frames(3);
		Assert.False(alarm.Value);
		player.position = new Vector3(12f, 1f, 0f);
		Loop.Frames(3);
		Assert.True(alarm.Value);
		player.position = new Vector3(-10f, 1f, 0f);
		Loop.Frames(3);
		Assert.False(alarm.Value);
	}

	// The alarm zone meets the player's layer only, so an enemy walking into it raises nothing
	// while the player stands elsewhere in the encounter.
	[Fact]
	public void AnEnemyInTheAlarmZoneRaisesNoAlarm()
	{
		StartGame();
		EncounterContainer container = Prefabs.Encounter("encounter-enemy", 6f, 20f).GetComponent<EncounterContainer>();
		container.transform.Find("Grat").position = new Vector3(12f, 1f, 0f);

		Loop.Frames(3);
		Assert.Single(container.targets);
		Assert.False(container.Alarm);
		PlayerAPI.current.transform.position = new Vector3(12f, 1f, 0f);
		Loop.Frames(3);
		Assert.True(container.Alarm);
	}

	// The started game's second scene: coming into its encounter, the player wakes its grat, which
	// turns, walks up and strikes, combat on; in the alarm zone the alarm goes up with the combat
	// music. With the grat gone (and the scene's other enemy, the bomb thrower), combat ends, the
	// registry forgets it, and the alarm goes down with the battlefield's music back.
	[Fact]
	public void TheSecondScenesEncounterFightsThePlayerUntilItsEnemyIsGone()
	{
		StartGame();
		Transform player = PlayerAPI.current.transform;
		Walk(new Vector3(17f, 1f, 0f), 1f);
		EncounterContainer encounter = GameObject.Find("Encounter").GetComponent<EncounterContainer>();
		GameObject grat = encounter.transform.Find("Grat").gameObject;
		CombatApi combat = GameObject.Find("CombatApi(Clone)").GetComponent<CombatApi>();
		List<GameObject> enemies = GameObject.Find("EntityTypeApi(Clone)").GetComponent<EntityTypeApi>().GetType(EntityType.enemy);
		Assert.False(grat.GetComponent<BehaviorTree>().enabled);
		Assert.Contains(grat, enemies);

		player.position = new Vector3(-14f, 1f, 0f);
		Loop.Frames(100);
		Assert.True(grat.GetComponent<BehaviorTree>().enabled);
		Assert.Equal(-1f, grat.transform.Find("Body").localScale.x);
		Assert.Equal(90, player.GetComponent<StatsPlayer>().health);
		Assert.True(combat.on);
		Assert.False(encounter.Alarm);
		player.position = new Vector3(-6.4f, 1f, 0f);
		Loop.Frames(3);
		Assert.True(encounter.Alarm);
		Assert.Single(EncounterContainer.activeUnits);
		Assert.NotNull(Music.MusicApi.current.transform.Find("BATTLEFIELD_COMBAT"));
		Object.Destroy(grat);
		Object.Destroy(GameObject.Find("BombThrower"));
		Loop.Frames(25);
		Assert.False(combat.on);
		Assert.Empty(enemies);
		Loop.Frames(120);
		Assert.False(encounter.Alarm);
		Assert.Null(Music.MusicApi.current.transform.Find("BATTLEFIELD_COMBAT"));
		Assert.NotNull(Music.MusicApi.current.transform.Find("BATTLEFIELD"));
	}

	// A unit's tree reads its encounter: a change of alarm updates its status, and while the alarm
	// is up it takes the encounter's target, and goes on only in combat.
	[Fact]
	public void AnEncounterUnitsTreeFollowsItsAlarmTargetAndCombat()
	{
		StartGame();
		EncounterContainer encounter = Prefabs.Encounter("encounter-enemy", 6f, 20f).GetComponent<EncounterContainer>();
		BehaviorTree tree = encounter.transform.Find("Grat").GetComponent<BehaviorTree>();
		tree.SetVariable("status", new SharedBool());
		tree.SetVariable("combat", new SharedBool());
		tree.RootTask = new Sequence { Children = {
			Prefabs.Set(new EncounterChange(), "status", new SharedBool { Name = "status" }),
			Prefabs.Set(new UpdateEncounterStatus(), "status", new SharedBool { Name = "status" }),
			new IsEncounter(),
			Prefabs.Set(new GetEncounterTarget(), "target", new SharedTransform { Name = "target" }),
			new IsCombat(),
			Prefabs.Set(new UpdateAlarmStatus(), "alarmStatus", new SharedBool { Name = "combat" })
		} };
		Transform player = PlayerAPI.current.transform;
		SharedBool status = (SharedBool)tree.GetVariable("status");
		SharedBool combat = (SharedBool)tree.GetVariable("combat");

		player.position = new Vector3(12f, 1f, 0f);
		Loop.Frames(3);
		Assert.True(status.Value);
		Assert.Same(player, ((SharedTransform)tree.GetVariable("target")).Value);
		Assert.False(combat.Value);
		player.position = new Vector3(-10f, 1f, 0f);
		Loop.Frames(3);
		Assert.False(status.Value);
		GameObject.Find("CombatApi(Clone)").GetComponent<CombatApi>().Begin(false);
		player.position = new Vector3(12f, 1f, 0f);
		Loop.Frames(3);
		Assert.True(status.Value);
		Assert.True(combat.Value);
	}

	// Outside an encounter, a unit with an encounter task warns of it and goes on as a lone enemy.
	[Fact]
	public void AnEncounterTaskWithNoContainerAboveWarnsAndFails()
	{
		StartGame();
		GameObject grat = Prefabs.Enemy("Grat", new Vector3(6f, 0.5f, 0f), new GameObject("Group"));
		BehaviorTree tree = grat.GetComponent<BehaviorTree>();
		tree.RootTask = new Selector { Children = { new IsEncounter(), tree.RootTask } };
		TextWriter console = System.Console.Error;
		StringWriter log = new StringWriter();
		System.Console.SetError(log);
		try {
			Loop.Frames(2);
		} finally {
			System.Console.SetError(console);
		}
		Assert.Contains("No EncounterContainer detected wrapping 'Grat'", log.ToString());
		Assert.Equal(-2f, grat.GetComponent<Rigidbody2D>().velocity.x);
	}
}
