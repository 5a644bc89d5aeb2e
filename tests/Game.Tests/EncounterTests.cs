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
		GameObject encounter = new GameObject("Encounter");
		BoxCollider2D area = encounter.AddComponent<BoxCollider2D>();
		area.size = new Vector2(10f, 4f);
		area.isTrigger = true;
		encounter.AddComponent<EncounterContainer>();
		GameObject enemy = new GameObject("Enemy");
		enemy.transform.parent = encounter.transform;
		enemy.AddComponent<UniqueId>().uniqueId = "encounter-enemy";
		BehaviorTree tree = enemy.AddComponent<BehaviorTree>();
		tree.SetVariable("alarm", new SharedBool());
		Sequence root = new Sequence();
		root.Children.Add(Prefabs.Set(new IsAlarmChanged(), "alarmStatus", new SharedBool { Name = "alarm" }));
		root.Children.Add(Prefabs.Set(new UpdateAlarmStatus(), "alarmStatus", new SharedBool { Name = "alarm" }));
		tree.RootTask = root;
		enemy.AddComponent<BehaviorManagerTick>();
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(20f, 0f, 0f);
		player.AddComponent<BoxCollider2D>();
		player.AddComponent<Rigidbody2D>().isKinematic = true;
		SharedBool alarm = (SharedBool)tree.GetVariable("alarm");

		Loop.Frames(2);
		Assert.False(alarm.Value);
		player.transform.position = new Vector3(2f, 0f, 0f);
		Loop.Frames(2);
		Assert.True(alarm.Value);
		player.transform.position = new Vector3(20f, 0f, 0f);
		Loop.Frames(2);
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
}
