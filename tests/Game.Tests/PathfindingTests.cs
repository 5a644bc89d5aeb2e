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

	// Given an animator, a hop tells it "falling" on its way down only.
	[Fact]
	public void AHopIsFallingOnlyOnItsWayDown()
	{
		JumpController jump = companion.GetComponent<JumpController>();
		jump.anim = companion.AddComponent<Animator>();
		jump.anim.runtimeAnimatorController = new RuntimeAnimatorController();
		jump.anim.runtimeAnimatorController.AddParameter("falling", false);
		RunUntil(() => jump.hopping);
		int up = 0, down = 0;
		for (float y = companion.transform.position.y; jump.hopping; y = companion.transform.position.y) {
			Loop.Frame();
			float rise = companion.transform.position.y - y;
			if (rise != 0f) {
				Assert.Equal(rise < 0f, jump.anim.GetBool("falling"));
				up += rise > 0f ? 1 : 0;
				down += rise < 0f ? 1 : 0;
			}
		}
		Assert.True(up > 10 && down > 10);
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
		Run(new GameObject("FSM"), new ToggleCompanionAi { isEnabled = false });
		AssertStands();
		Assert.False(companion.GetComponent<BehaviorTree>().enabled);

		Run(new GameObject("FSM"), new ToggleCompanionAi { isEnabled = true });
		RunUntil(() => companion.GetComponent<JumpController>().hopping);
		Loop.Frames(10);
		Run(new GameObject("FSM"), new ToggleCompanionAi { isEnabled = false, forceDisable = true });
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

// The started game's companion following the player up the second scene's ladder and stair.
public class PathfindingClimbTests : EngineTest
{
	Transform player, companion;

	// Through the first scene's east doorway into the second, where the companion stands by the
	// player at its west side.
	public PathfindingClimbTests()
	{
		StartGame();
		player = PlayerAPI.current.transform;
		Walk(new Vector3(17f, 1f, 0f), 1f);
		companion = Companion.CompanionManager.current.npc.transform;
	}

	// Runs the frames and counts those in which the companion is where 'at' holds.
	int Frames(int frames, Func<Vector3, bool> at)
	{
		int count = 0;
		for (int i = 0; i < frames; i++) {
			Loop.Frame();
			count += at(companion.position) ? 1 : 0;
		}
		return count;
	}

	// The ladder's column is at x -8.5 (its centre -9, snapped to the grid), its platform's top at
	// 3.25: the companion climbs to the player on the platform and back down to it on the floor.
	[Fact]
	public void TheCompanionClimbsTheLadderToThePlatformAndBackDown()
	{
		player.position = new Vector3(-6f, 4.5f, 0f);
		Assert.True(Frames(300, at => at.x == -8.5f && at.y > 2.5f && at.y < 3.5f) > 5);
		Assert.Equal(3.25f, companion.position.y, 3);
		Assert.InRange(companion.position.x, -7f, -5f);

		player.position = new Vector3(-8f, 1f, 0f);
		Assert.True(Frames(150, at => at.x == -8.5f && at.y > 1.5f && at.y < 2.5f) > 5);
		Assert.Equal(0f, companion.position.y);
	}

	// The stair rises from (6, 0) to its landing at (10, 2): the companion walks its slope up to
	// the player at its head, and back down it, turned round, after the player. The landing's bomb
	// thrower is taken away, lest its grenades knock the player off the landing.
	[Fact]
	public void TheCompanionWalksUpTheStairToTheLandingAndBackDown()
	{
		UnityEngine.Object.Destroy(GameObject.Find("BombThrower"));
		player.position = new Vector3(10.6f, 3.1f, 0f);
		Assert.True(Frames(400, at => at.x > 7f && at.x < 9f && Mathf.Abs(at.y - (at.x - 6f) / 2f) < 0.01f) > 10);
		Assert.Equal(2f, companion.position.y);
		Assert.InRange(companion.position.x, 10f, 12f);
		player.position = new Vector3(2f, 1f, 0f);
		Assert.True(Frames(200, at => at.x > 7f && at.x < 9f && Mathf.Abs(at.y - (at.x - 6f) / 2f) < 0.01f) > 10);
		Assert.Equal(0f, companion.position.y);
		Assert.InRange(companion.position.x - player.position.x, -1f, 1f);
	}
}
