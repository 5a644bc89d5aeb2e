using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

// The companion moving by pathfinding on its scene's map, as its tree and the FSMs' actions drive it.
public class PathfindingTests : EngineTest
{
	GameObject companion;
	Ai.AiMovePlatform mover;
	Transform player;

	// Ground from x -8 to 2, a gap, ground from 4 to 12 with a step one high from 8, the map over
	// it, the player at (10.5, 1), and the companion at (-3.5, 0) following it.
	public PathfindingTests()
	{
		Block(-8f, 2f, 0f);
		Block(4f, 12f, 0f);
		Block(8f, 12f, 1f);
		UnityEngine.Object.Instantiate(Prefabs.PathfinderMap(new Vector2(20f, 10f), new Vector2(2f, 3f)));
		player = new GameObject("Player").transform;
		player.gameObject.tag = "Player";
		player.position = new Vector3(10.5f, 1f, 0f);
		companion = new GameObject("Companion");
		companion.SetActive(false);
		Prefabs.CompanionMover(companion);
		Prefabs.CompanionFollowTree(companion);
		companion.transform.position = new Vector3(-3.5f, 0f, 0f);
		companion.SetActive(true);
		mover = companion.GetComponent<Ai.AiMovePlatform>();
		new GameObject("Companions").AddComponent<Companion.CompanionManager>().npc = companion;
	}

	static void Block(float left, float right, float top)
	{
		GameObject block = new GameObject("Ground");
		block.layer = Prefabs.GroundLayer;
		block.transform.position = new Vector3((left + right) / 2f, top - 1f, 0f);
		block.AddComponent<BoxCollider2D>().size = new Vector2(right - left, 2f);
	}

	static void Run(FsmStateAction action)
	{
		new GameObject("FSM").AddComponent<PlayMakerFSM>().Fsm.AddState("Run", action);
		Loop.Frame();
	}

	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 240 && !done(); i++) {
			Loop.Frame();
		}
	}

	void AssertStands()
	{
		Vector3 at = companion.transform.position;
		Loop.Frames(60);
		Assert.Equal(at, companion.transform.position);
	}

	void AssertArrives()
	{
		Loop.Frames(240);
		Assert.InRange(companion.transform.position.x, 10.35f, 10.65f);
		Assert.Equal(1f, companion.transform.position.y);
	}

	[Fact]
	public void TheCompanionJumpsTheGapAndTheStepToThePlayer()
	{
		bool aboveGround = true;
		for (int i = 0; i < 240; i++) {
			Loop.Frame();
			Vector3 at = companion.transform.position;
			aboveGround &= at.y >= 0f && (at.x <= 2f || at.x >= 4f || at.y > 0f);
		}
		Assert.True(aboveGround);
		Assert.InRange(companion.transform.position.x, 10.35f, 10.65f);
		Assert.Equal(1f, companion.transform.position.y);
	}

	[Fact]
	public void StopPathfinderStopsItAndSetDestinationSendsItOn()
	{
		BehaviorTree tree = companion.GetComponent<BehaviorTree>();
		RunUntil(() => companion.transform.position.x > -1f);
		tree.RootTask = new StopPathfinder();
		Loop.Frame();
		AssertStands();

		tree.RootTask = Prefabs.Set(new SetDestination(), "targetVector", new SharedVector3 { Value = player.position });
		AssertArrives();
	}

	[Fact]
	public void ToggleCompanionAiStopsItAndLetsItGoOnOrFreezesItMidJump()
	{
		RunUntil(() => companion.transform.position.x > -1f);
		Run(new ToggleCompanionAi { isEnabled = false });
		AssertStands();
		Assert.False(companion.GetComponent<BehaviorTree>().enabled);

		Run(new ToggleCompanionAi { isEnabled = true });
		RunUntil(() => companion.GetComponent<JumpController>().hopping);
		Loop.Frames(10);
		Run(new ToggleCompanionAi { isEnabled = false, forceDisable = true });
		AssertStands();
		Assert.True(companion.transform.position.y > 0f);
		Assert.True(mover.stop);
	}

	[Fact]
	public void CompanionTeleportPutsItAtTheMarkAndKeepsItThereWithItsAiOff()
	{
		GameObject mark = new GameObject("Mark");
		mark.transform.position = new Vector3(-5f, 0f, 0f);
		Loop.Frames(30);
		PlayMakerFSM fsm = new GameObject("FSM").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Rebuild", new RebuildMap()).AddTransition("FINISHED", "Teleport");
		fsm.Fsm.AddState("Teleport", new CompanionTeleport { destination = mark, disableAi = true }).AddTransition("FINISHED", "Check");
		fsm.Fsm.AddState("Check", new IsTeleporting { trueEvent = new FsmEvent("TELEPORTING") }).AddTransition("TELEPORTING", "Teleporting");
		fsm.Fsm.AddState("Teleporting");
		Loop.Frames(2);
		Assert.Equal("Teleporting", fsm.Fsm.ActiveStateName);

		Loop.Frames(5);
		Assert.Equal(mark.transform.position, companion.transform.position);
		Assert.False(mover.teleporting || mover.enabled || companion.GetComponent<BehaviorTree>().enabled);
		AssertStands();
	}

	[Fact]
	public void TheCompanionStandsWhereNoWayLeadsUntilTheGateIsRaised()
	{
		GameObject doorway = Prefabs.DoorwayGate(6.5f, "gate");
		player.position = new Vector3(3f, 5f, 0f);
		AssertStands();
		player.position = new Vector3(10.5f, 1f, 0f);
		AssertStands();
		Assert.Equal(-3.5f, companion.transform.position.x);

		doorway.BroadcastMessage("OnSwitchEnter", null, SendMessageOptions.DontRequireReceiver);
		AssertArrives();
	}
}
