using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Advanced.PlayerInput;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

// The game's own FSM actions, tree tasks and Lua functions running on the library stand-ins.
public class LibraryTests : EngineTest
{
	[Fact]
	public void FacingDirectionMovesTheFsmByTheEventOfTheSideTheTargetIsOn()
	{
		GameObject owner = new GameObject("Owner");
		owner.transform.position = new Vector3(3f, 0f, 0f);
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(5f, 0f, 0f);
		PlayMakerFSM fsm = owner.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Check", new HutongGames.PlayMaker.Actions.FacingDirection {
			targetPoint = target, positiveEvent = new FsmEvent("RIGHT"), negativeEvent = new FsmEvent("LEFT")
		}).AddTransition("RIGHT", "TargetLeft").AddTransition("LEFT", "TargetRight");
		fsm.Fsm.AddState("TargetLeft");
		fsm.Fsm.AddState("TargetRight");

		Loop.Frame();
		Assert.Equal("TargetRight", fsm.Fsm.ActiveStateName);

		target.transform.position = new Vector3(1f, 0f, 0f);
		fsm.Reset();
		Loop.Frame();
		Assert.Equal("TargetLeft", fsm.Fsm.ActiveStateName);
	}

	[Fact]
	public void ATreeTickedByTheGameStoresTheAxisItsTaskReads()
	{
		GameObject unit = new GameObject("Unit");
		BehaviorTree tree = unit.AddComponent<BehaviorTree>();
		SharedFloat speed = new SharedFloat();
		tree.SetVariable("hSpeed", speed);
		GetAxis task = new GetAxis();
		Prefabs.Set(task, "forceAbsolute", new SharedBool { Value = true });
		Prefabs.Set(task, "storeFloat", new SharedFloat { Name = "hSpeed" });
		tree.RootTask = task;
		unit.AddComponent<BehaviorManagerTick>();
		Rewired.ReInput.players.GetPlayer(0).SetAxis("Horizontal", -0.7f);

		Loop.Frames(2);
		Assert.Equal(0.7f, ((SharedFloat)tree.GetVariable("hSpeed")).Value, 3);
	}

}
