/*
 * Tests that build a PlayMakerFSM in code, add states holding the game's actions, run frames
 * through Loop and then check the objects those actions change. Each test makes its own objects.
 * Only the last test calls StartGame, which gives it a player and that player's input.
 */
using BehaviorDesigner.Runtime;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

// The game's PlayMaker actions in an FSM on an object, run by the frame loop.
public class FsmActionTests : EngineTest
{
	[Fact]
	public void SetPositionEveryFrameFollowsItsTarget()
	{
		GameObject follower = new GameObject("Follower");
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(2f, 1f, 0f);
		// The Follow state is added with no event leading to it, yet one frame is enough for the
		// follower to move, so the first state added is the one the FSM starts in.
		follower.AddComponent<PlayMakerFSM>().Fsm.AddState("Follow", new SetPositionByGameobject { target = target, everyFrame = true });

		Loop.Frame();
		Assert.Equal(new Vector3(2f, 1f, 0f), follower.transform.position);
		// Moving the target after the first frame tests everyFrame. If the action placed the
		// follower only once, the second assert would still see (2, 1, 0).
		target.transform.position = new Vector3(5f, -3f, 0f);
		Loop.Frame();
		Assert.Equal(new Vector3(5f, -3f, 0f), follower.transform.position);
	}

	// A state entered by an event places the object at once, not on the FSM's next update.
	[Fact]
	public void SetPositionEveryFrameEnteredByAnEventPlacesAtOnce()
	{
		GameObject follower = new GameObject("Follower");
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(2f, 1f, 0f);
		PlayMakerFSM fsm = follower.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Wait").AddTransition("FOLLOW", "Follow");
		fsm.Fsm.AddState("Follow", new SetPositionByGameobject { target = target, everyFrame = true });

		// This frame starts the FSM in Wait, so the follower is still at the origin when the event
		// arrives.
		Loop.Frame();
		fsm.SendEvent("FOLLOW");
		// No frame runs between the event and the assert, so the new position must come from
		// entering the state inside SendEvent.
		Assert.Equal(new Vector3(2f, 1f, 0f), follower.transform.position);
	}

	[Fact]
	public void SyncTransformWithoutATreeObjectSetsTheOwnersTree()
	{
		GameObject unit = new GameObject("Unit");
		BehaviorTree tree = unit.AddComponent<BehaviorTree>();
		tree.SetVariable("home", new SharedTransform());
		// No tree object is given to SyncTransform. The test expects the action to use the
		// BehaviorTree on the FSM's own object and to write that object's transform into the
		// variable named home.
		unit.AddComponent<PlayMakerFSM>().Fsm.AddState("Sync", new HutongGames.PlayMaker.Action.SyncTransform { behaviorTreeVariable = "home" });

		Loop.Frame();
		// Assert.Same checks that the variable holds the unit's own Transform instance, not a copy
		// of its values.
		Assert.Same(unit.transform, ((SharedTransform)tree.GetVariable("home")).Value);
	}

	[Fact]
	public void TurningItsCategoryOffStopsThePlayerUntilItIsTurnedOnAgain()
	{
		StartGame();
		PlayMakerFSM fsm = new GameObject("Cutscene").AddComponent<PlayMakerFSM>();
		// Playing's RewiredToggleCategory leaves layoutEnabled at its default of false. Done uses
		// the same action with layoutEnabled set to true.
		fsm.Fsm.AddState("Playing", new RewiredToggleCategory()).AddTransition("END", "Done");
		fsm.Fsm.AddState("Done", new RewiredToggleCategory { layoutEnabled = true });
		Rewired.ReInput.players.GetPlayer(0).SetAxis("Horizontal", 1f);
		Transform player = PlayerAPI.current.transform;

		// With the category off, 30 frames of full right input leave the player at x 0. After END
		// turns the category back on, the same 30 frames carry the player past x 1. The axis is
		// set back to 0 at the end of the test.
		Loop.Frames(30);
		Assert.Equal(0f, player.position.x);
		fsm.SendEvent("END");
		Loop.Frames(30);
		Assert.True(player.position.x > 1f);
		Rewired.ReInput.players.GetPlayer(0).SetAxis("Horizontal", 0f);
	}
}
