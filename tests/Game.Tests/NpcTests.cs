using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Advanced.physics2D;
using BehaviorDesigner.Runtime.Tasks.Advanced.Rigidbody2D;
using BehaviorDesigner.Runtime.Tasks.Advanced.UnityRigidbody2D;
using BehaviorDesigner.Runtime.Tasks.Advanced.UnityTransform;
using BehaviorDesigner.Runtime.Tasks.Advanced.Pathfinding;
using BehaviorDesigner.Runtime.Tasks.Basic.Physics2d;
using BehaviorDesigner.Runtime.Tasks.Basic.UnityGameObject;
using BehaviorDesigner.Runtime.Tasks.Basic.UnityTransform;
using Companion;
using UnityEngine;
using Xunit;

// The NPCs' trees on the frame loop: what they see, how they move, their waypoints.
public class NpcTests : EngineTest
{
	[Fact]
	public void AnEnemyBreaksOffItsWanderForThePlayerItSeesAndItsChaseWhenItLosesThem()
	{
		StartGame();
		Rigidbody2D enemy = Prefabs.Enemy("Grat", new Vector3(15f, 0.5f, 0f)).GetComponent<Rigidbody2D>();
		Transform player = PlayerAPI.current.transform;

		Loop.Frames(30);
		Assert.Equal(1f, Mathf.Abs(enemy.velocity.x));
		player.position = enemy.transform.position + new Vector3(-5f, 0.5f, 0f);
		Loop.Frames(5);
		Assert.Equal(-2f, enemy.velocity.x);
		player.position = new Vector3(-10f, 1f, 0f);
		Loop.Frames(5);
		Assert.Equal(1f, Mathf.Abs(enemy.velocity.x));
	}

	// The enemy's hub feeds its checks to its animator and ticks its tree, which finds the friendly
	// in view and turns its graphics to it; behind a wall the friendly is not seen.
	[Fact]
	public void AnEnemyFindsAndFacesTheFriendlyInViewButNotOneBehindAWall()
	{
		StartGame();
		GameObject grat = Prefabs.Enemy("Grat", new Vector3(6f, 0.5f, 0f));
		Animator anim = grat.GetComponent<Animator>();

		Loop.Frames(3);
		Assert.True(anim.GetBool("grounded"));
		Assert.Equal(2f, anim.GetFloat("speedH"));
		Assert.Same(PlayerAPI.current.transform, ((SharedTransform)grat.GetComponent<BehaviorTree>().GetVariable("target")).Value);
		Assert.Equal(-1f, grat.transform.Find("Body").localScale.x);
		Assert.True(CompanionManager.current.npc.GetComponent<Animator>().GetBool("grounded"));
		Prefabs.Ground(1f).transform.position = new Vector3(3f, 1f, 0f);
		Loop.Frames(3);
		Assert.Equal(1f, Mathf.Abs(grat.GetComponent<Rigidbody2D>().velocity.x));
	}

	// The helper clone's hub ticks its tree and feeds its animator; UpdateFlip turns it to its run.
	[Fact]
	public void ACoalCloneTicksItsTreeAndTurnsToItsRun()
	{
		StartGame();
		GameObject clone = Prefabs.CoalClone(new Vector3(3f, 0.5f, 0f));
		clone.GetComponent<BehaviorTree>().RootTask = new Sequence { Children = {
			Prefabs.Set(Prefabs.Set(new SetVelocityByFloat(), "setXAxis", (SharedBool)true), "x", (SharedFloat)(-3f)),
			new SendMessageTransform { targetTransform = clone.transform, message = "UpdateFlip" }
		} };

		Loop.Frames(3);
		Assert.True(clone.GetComponent<Animator>().GetBool("Ground"));
		Assert.Equal(3f, clone.GetComponent<Animator>().GetFloat("Speed"));
		Assert.Equal(-1f, clone.transform.localScale.x);
	}

	// IsVisible sees no farther than its view distance; FaceTarget turns the character, the FSM's
	// FlipperFaceTarget its graphics.
	[Fact]
	public void TheFaceTargetTasksTurnToWhatIsInView()
	{
		StartGame();
		GameObject grat = Prefabs.Enemy("Grat", new Vector3(6f, 0.5f, 0f));
		SharedTransform player = PlayerAPI.current.transform;
		grat.GetComponent<BehaviorTree>().RootTask = new Sequence { Children = {
			Prefabs.Set(Prefabs.Set(new IsVisible(), "target", player), "viewDistance", (SharedFloat)5f),
			Prefabs.Set(new FaceTarget(), "target", player)
		} };
		HutongGames.PlayMaker.FsmFloat heading = new HutongGames.PlayMaker.FsmFloat();
		grat.AddComponent<PlayMakerFSM>().Fsm.AddState("Face", new HutongGames.PlayMaker.Actions.FlipperFaceTarget { target = player.Value.gameObject, storeHeading = heading });

		Loop.Frames(2);
		Assert.Equal(-1f, heading.Value);
		Assert.Equal(-1f, grat.transform.Find("Body").localScale.x);
		Assert.True(grat.GetComponent<CharacterAPI>().facingRight);
		grat.transform.position = new Vector3(4.5f, 0.5f, 0f);
		Loop.Frames(2);
		Assert.False(grat.GetComponent<CharacterAPI>().facingRight);
		Assert.Equal(-1f, grat.transform.localScale.x);
	}

	// Facing is read after the turn, so a target that passes behind is walked to at once; within
	// the stop distance the walk ends.
	[Fact]
	public void MoveTowardsTargetWalksAtOnceToATargetBehindAndStopsWithinItsDistance()
	{
		StartGame();
		GameObject grat = Prefabs.Enemy("Grat", new Vector3(5f, 0.5f, 0f));
		Rigidbody2D body = grat.GetComponent<Rigidbody2D>();
		grat.GetComponent<BehaviorTree>().RootTask = new MoveTowardsTarget { target = PlayerAPI.current.transform };

		Loop.Frame();
		Assert.Equal(-2f, body.velocity.x);
		Loop.Frames(70);
		Assert.Equal(0f, body.velocity.x);
		Assert.InRange(grat.transform.position.x, 2.9f, 2.96f);
	}

	// Past its limit and facing a wall, as after a chase, a wanderer turns away from the wall once.
	[Fact]
	public void AWandererPastItsLimitAtAWallTurnsAwayFromIt()
	{
		StartGame();
		GameObject grat = Prefabs.Enemy("Grat", new Vector3(4f, 0.5f, 0f));
		grat.GetComponent<BehaviorTree>().RootTask = Prefabs.Set(new Wander(), "wanderDistance", 3f);
		Prefabs.Ground(1f).transform.position = new Vector3(8.5f, 1f, 0f);
		grat.transform.position = new Vector3(7.4f, 0.5f, 0f);

		Loop.Frames(30);
		Assert.InRange(grat.transform.position.x, 4f, 6f);
	}

	// A floating NPC facing left: the ground found below, a push forward, a lift, its angle to a
	// point up and to the right, once that point is far enough.
	[Fact]
	public void TheBodyTasksCastPushLiftAndTurnAnNpcByItsFacing()
	{
		StartGame();
		GameObject grat = Prefabs.Enemy("Grat", new Vector3(0f, 5f, 0f));
		Rigidbody2D body = grat.GetComponent<Rigidbody2D>();
		body.gravityScale = 0f;
		grat.GetComponent<CharacterAPI>().SetFlip(false);
		SharedTransform point = new GameObject("Point").transform;
		point.Value.position = new Vector3(1f, 6f, 0f);
		SharedVector2 ground = new SharedVector2();
		grat.GetComponent<BehaviorTree>().RootTask = new Sequence { Children = {
			Prefabs.Set(Prefabs.Set(Prefabs.Set(Prefabs.Set(new Raycast2d(), "origin", (SharedTransform)grat.transform), "direction", (SharedVector2)new Vector2(0f, -1f)),
				"whatIsCollision", (LayerMask)(1 << Prefabs.GroundLayer)), "storeVector2", ground),
			Prefabs.Set(Prefabs.Set(new IsDistance(), "target", point), "distance", (SharedFloat)1f),
			new AddForceRelative { force = new Vector2(10f, 0f) },
			Prefabs.Set(Prefabs.Set(new SetVelocityByFloat(), "setYAxis", (SharedBool)true), "y", (SharedFloat)4f),
			Prefabs.Set(new SetAngle2d(), "angleEnd", point)
		} };

		Loop.Frame();
		Assert.Equal(Vector2.zero, ground.Value);
		Assert.Equal(180f, grat.transform.eulerAngles.y, 3);
		Assert.Equal(45f, grat.transform.eulerAngles.z, 3);
		Loop.Frame();
		Assert.Equal(-0.2f, body.velocity.x, 4);
		Assert.Equal(4f, body.velocity.y);
	}

	// A soldier finds no waypoint of its own faction until one is put down; it claims that one, not
	// the spiders', walks to it, plays it facing the way it asks, then frees it. The companion turns
	// to and plays the point of interest it owns nearby.
	[Fact]
	public void ASoldierPlaysAFreeWaypointOfItsFactionAndTheCompanionAPointOfInterest()
	{
		StartGame();
		IdleWaypoint spiders = Prefabs.IdleWaypoint(FactionList.Spider, "", "Sit", FacingDirection.Left, 3f);
		GameObject guard = Prefabs.IdleNpc("Guard1", FactionList.Soldier, new Vector3(5f, 0.5f, 0f));
		Animator anim = guard.GetComponent<Animator>();

		Loop.Frames(3);
		Assert.Null(((SharedTransform)guard.GetComponent<BehaviorTree>().GetVariable("waypoint")).Value);
		IdleWaypoint soldiers = Prefabs.IdleWaypoint(FactionList.Soldier, "", "Sit", FacingDirection.Left, 6f);
		Loop.Frames(40);
		Assert.True(soldiers.occupied);
		Assert.False(spiders.occupied);
		Assert.Equal(6f, guard.transform.position.x, 0);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Sit"));
		Assert.Equal(-1f, guard.transform.localScale.x);
		while (anim.GetCurrentAnimatorStateInfo(0).IsName("Sit")) {
			Loop.Frame();
		}
		Assert.False(soldiers.occupied);

		GameObject fray = CompanionManager.current.npc;
		fray.GetComponent<BehaviorTree>().SetVariable("interest", new SharedTransform());
		SharedTransform interest = new SharedTransform { Name = "interest" };
		fray.GetComponent<BehaviorTree>().RootTask = new Sequence { Children = {
			Prefabs.Set(new GetInterestWaypoint(), "storeTransform", interest), Prefabs.Set(new PlayInterest(), "interestPoint", interest)
		} };
		Prefabs.InterestWaypoint("Fray", "Inspect", FacingDirection.Left, 3f);
		Loop.Frames(2);
		Assert.True(fray.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Inspect"));
		Assert.Equal(-1f, fray.transform.localScale.x);
	}
}
