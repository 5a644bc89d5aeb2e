/*
 * Tests single FSM actions and behaviour tree tasks on objects made in the test; a game is started
 * only where StartGame is called. Tree builds the trees, declaring their named shared variables
 * and letting the frame loop tick them. FSM actions run in states added to a PlayMakerFSM, or once
 * through Run. Several tests join the two: an FSM stops a tree, a tree sends an event to an FSM
 * and waits for it to report back, and an FSM hides the player that a tree looks for.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Advanced.Math;
using BehaviorDesigner.Runtime.Tasks.Advanced.UnityBehaviour;
using BehaviorDesigner.Runtime.Tasks.Advanced.UnityGameObject;
using BehaviorDesigner.Runtime.Tasks.Advanced.UnityVector2;
using BehaviorDesigner.Runtime.Tasks.Basic.Math;
using BehaviorDesigner.Runtime.Tasks.Basic.SharedVariables;
using BehaviorDesigner.Runtime.Tasks.Basic.UnityGameObject;
using BehaviorDesigner.Runtime.Tasks.Basic.UnityTransform;
using BehaviorDesigner.Runtime.Tasks.PlayMaker;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

// The game's small FSM actions and tree tasks, in FSMs and trees ticked by the game.
public class UtilityTests : EngineTest
{
	static FsmOwnerDefault Of(GameObject go)
	{
		// The owner is given as a specific object rather than the FSM's own.
		return new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = go };
	}

	/// <summary>
	/// Adds a tree with the given root and a SharedTransform variable for each name. A task that
	/// refers to a variable by that Name then shares the tree's value, which tests read back with
	/// GetVariable. BehaviorManagerTick lets the tree run as frames pass.
	/// </summary>
	static BehaviorTree Tree(GameObject owner, Task root, params string[] variables)
	{
		BehaviorTree tree = owner.AddComponent<BehaviorTree>();
		foreach (string name in variables) {
			tree.SetVariable(name, new SharedTransform());
		}
		tree.RootTask = root;
		owner.AddComponent<BehaviorManagerTick>();
		return tree;
	}

	[Fact]
	public void ValueTasksAndActionsWorkOutTheirResults()
	{
		GameObject unit = new GameObject("Unit");
		SharedFloat abs = new SharedFloat(), x = new SharedFloat(), y = new SharedFloat();
		SharedVector2 v = new SharedVector2();
		SharedVector3 min = new SharedVector3();
		// The sequence chains its values: the absolute value of -3.5 is 3.5; with y -1 this gives
		// (3.5, -1), which splits back into x 3.5 and y -1. The component-wise minimum of (1, 5,
		// 2) and (3, 0, 2) is (1, 0, 2).
		Tree(unit, new Sequence { Children = {
			Prefabs.Set(Prefabs.Set(new FloatAbsolute(), "floatTarget", (SharedFloat)(-3.5f)), "storeFloat", abs),
			Prefabs.Set(Prefabs.Set(Prefabs.Set(new FloatToVector2(), "x", abs), "y", (SharedFloat)(-1f)), "storeVector2", v),
			Prefabs.Set(Prefabs.Set(Prefabs.Set(new Vector2ToFloat(), "targetVector2", v), "storeFloatX", x), "storeFloatY", y),
			new Vector3Operator { operation = Vector3Operator.Operation.Min, vector1 = new SharedVector3 { Value = new Vector3(1f, 5f, 2f) }, vector2 = new SharedVector3 { Value = new Vector3(3f, 0f, 2f) }, storeResult = min }
		} });
		FsmVector2 scaled = new FsmVector2();
		// Both factors apply to x and only the plain one to y: x = 2 × 2 × 3 = 12 and y = 3 × 2 =
		// 6.
		unit.AddComponent<PlayMakerFSM>().Fsm.AddState("Run", new MultiplyVector2 { vector2 = new Vector2(2f, 3f), multiply = 2f, multiplyX = 3f, storeResult = scaled });

		Loop.Frames(2);
		Assert.Equal(new[] { 3.5f, 3.5f, -1f }, new[] { abs.Value, x.Value, y.Value });
		Assert.Equal(new Vector2(3.5f, -1f), v.Value);
		Assert.Equal(new Vector3(1f, 0f, 2f), min.Value);
		Assert.Equal(new Vector2(12f, 6f), scaled.Value);
	}

	[Fact]
	public void ATimerRunsDownEachTickUntilAnFsmStopsItsTree()
	{
		GameObject unit = new GameObject("Unit");
		// The task is given this same SharedFloat object, so its Value shows the countdown.
		SharedFloat timer = 5f;
		Tree(unit, Prefabs.Set(new TimerUpdate(), "timer", timer));
		PlayMakerFSM fsm = unit.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Run").AddTransition("STOP", "Stop");
		fsm.Fsm.AddState("Stop", new HutongGames.PlayMaker.Action.StopBehaviorTree());

		// After 19 frames 0.3 has run down. Once STOP runs StopBehaviorTree on the same object, 30
		// more frames leave the timer at 4.7.
		Loop.Frames(19);
		Assert.Equal(4.7f, timer.Value, 3);
		fsm.SendEvent("STOP");
		Loop.Frames(30);
		Assert.Equal(4.7f, timer.Value, 3);
	}

	[Fact]
	public void TheFirstActiveChildIsTakenPastAnInactiveOne()
	{
		GameObject rack = new GameObject("Rack");
		foreach (string name in new[] { "Off", "B", "C" }) {
			new GameObject(name).transform.parent = rack.transform;
		}
		// The first child is made inactive, so the action has to pass over it and take B.
		rack.transform.GetChild(0).gameObject.SetActive(false);
		FsmGameObject first = new FsmGameObject();
		Run(rack, new GetFirstActiveChild { gameObject = Of(rack), storeResult = first });
		Assert.Equal("B", first.Value.name);
	}

	[Fact]
	public void AJointIsAnchoredWhereItsAnchorObjectStands()
	{
		GameObject hook = new GameObject("Hook");
		hook.transform.position = new Vector3(7f, 6f, 0f);
		GameObject lift = new GameObject("Lift");
		DistanceJoint2D joint = lift.AddComponent<DistanceJoint2D>();
		// The joint's connected anchor is set to the hook's world position, (7, 6).
		Run(lift, new SetDistanceJoint2dAnchor { gameObjectAnchor = Of(hook) });
		Assert.Equal(new Vector2(7f, 6f), joint.connectedAnchor);
	}

	[Fact]
	public void OpenUrlOpensItsAddress()
	{
		// The given address is what the test reads back as the opened one.
		Run(new GameObject("Link"), new OpenURL { url = "https://example.org/news" });
		Assert.Equal("https://example.org/news", Application.openedURL);
	}

	// The ray stores where it hits, the surface's normal there, and its distance to the hit, and
	// sends its hit event.
	[Fact]
	public void ARayCastStoresItsHitAndTheDistanceToIt()
	{
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(10f, 2f, 0f);
		// A 2 by 2 box centred at x 10 has its west face at x 9.
		wall.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
		GameObject eye = new GameObject("Eye");
		eye.transform.position = new Vector3(5f, 2f, 0f);
		FsmVector2 point = new FsmVector2(), normal = new FsmVector2();
		FsmFloat distance = new FsmFloat();
		PlayMakerFSM fsm = eye.AddComponent<PlayMakerFSM>();
		// Cast east from x 5 with no repeat, the ray hits that face at (9, 2), 4 units away, with
		// a normal pointing west, and HIT moves the FSM to Hit.
		fsm.Fsm.AddState("Look", new RayCast2dExt { direction = new Vector2(1f, 0f), repeatInterval = 0, hitEvent = new FsmEvent("HIT"), storeHitPoint = point, storeHitNormal = normal, storeHitDistance = distance }).AddTransition("HIT", "Hit");
		fsm.Fsm.AddState("Hit");

		Loop.Frame();
		Assert.Equal("Hit", fsm.Fsm.ActiveStateName);
		Assert.Equal(new Vector2(9f, 2f), point.Value);
		Assert.Equal(new Vector2(-1f, 0f), normal.Value);
		Assert.Equal(4f, distance.Value, 4);
	}

	[Fact]
	public void ResetFsmTakesAnotherFsmBackToItsStartState()
	{
		PlayMakerFSM door = new GameObject("Door").AddComponent<PlayMakerFSM>();
		door.Fsm.AddState("Shut").AddTransition("OPEN", "Opened");
		door.Fsm.AddState("Opened");
		Loop.Frame();
		// The first frame starts the door in Shut, so the event can then move it.
		door.SendEvent("OPEN");
		Assert.Equal("Opened", door.Fsm.ActiveStateName);
		// ResetFsm, run from another object, takes the door back to Shut, its first state.
		Run(new GameObject("Keeper"), new ResetFsm { target = door.gameObject });
		Assert.Equal("Shut", door.Fsm.ActiveStateName);
	}

	[Fact]
	public void FacingDirectionMovesTheFsmByTheEventOfTheSideTheTargetIsOn()
	{
		GameObject owner = new GameObject("Owner");
		owner.transform.position = new Vector3(3f, 0f, 0f);
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(5f, 0f, 0f);
		PlayMakerFSM fsm = owner.AddComponent<PlayMakerFSM>();
		// With the target 2 to the owner's right, the test expects the negative event, LEFT, which
		// leads to TargetRight. After the target moves to x 1, 2 to the left, the positive event
		// leads to TargetLeft.
		fsm.Fsm.AddState("Check", new HutongGames.PlayMaker.Actions.FacingDirection {
			targetPoint = target, positiveEvent = new FsmEvent("RIGHT"), negativeEvent = new FsmEvent("LEFT")
		}).AddTransition("RIGHT", "TargetLeft").AddTransition("LEFT", "TargetRight");
		fsm.Fsm.AddState("TargetLeft");
		fsm.Fsm.AddState("TargetRight");

		Loop.Frame();
		Assert.Equal("TargetRight", fsm.Fsm.ActiveStateName);

		target.transform.position = new Vector3(1f, 0f, 0f);
		// Reset returns the FSM to Check, so the action runs again for the new position.
		fsm.Reset();
		Loop.Frame();
		Assert.Equal("TargetLeft", fsm.Fsm.ActiveStateName);
	}

	[Fact]
	public void ATreeStartsAnFsmsAnimationAndGoesOnWhenTheFsmReportsItDone()
	{
		GameObject mage = new GameObject("Mage");
		RuntimeAnimatorController casting = new RuntimeAnimatorController();
		casting.AddState("Idle", 1f, "Idle");
		casting.AddState("Cast", 0.5f, "Idle");
		mage.AddComponent<Animator>().runtimeAnimatorController = casting;
		GameObject staff = new GameObject("Staff");
		staff.transform.parent = mage.transform;
		RuntimeAnimatorController glowing = new RuntimeAnimatorController();
		glowing.AddState("Glow", 1f, "Glow");
		staff.AddComponent<Animator>().runtimeAnimatorController = glowing;
		// The sequence holds at BroadcastEvent until the FSM's ResumeBehaviorTree reports success;
		// only then does it play Glow on the staff and switch the Staff child off.
		Tree(mage, new Sequence { Children = {
			new BroadcastEvent { eventName = "CAST" },
			Prefabs.Set(Prefabs.Set(new AnimationPlay(), "targetGameObject", (SharedGameObject)staff), "animatorStateName", "Glow"),
			Prefabs.Set(Prefabs.Set(new SetIsActive(), "childObject", (SharedString)"Staff"), "setEnabled", (SharedBool)false)
		} });
		PlayMakerFSM fsm = mage.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Ready").AddTransition("CAST", "Cast");
		fsm.Fsm.AddState("Cast", new AnimatorPlayComplete { stateName = "Cast", sendEvent = new FsmEvent("DONE") }).AddTransition("DONE", "Report");
		fsm.Fsm.AddState("Report", new HutongGames.PlayMaker.Action.ResumeBehaviorTree { success = true });

		// At 25 frames the Cast state still waits on its clip and the staff is active. By 35
		// frames DONE has led to Report, and the tree has gone on to turn the staff off.
		Loop.Frames(25);
		Assert.Equal("Cast", fsm.Fsm.ActiveStateName);
		Assert.True(staff.activeSelf);
		Loop.Frames(10);
		Assert.Equal("Report", fsm.Fsm.ActiveStateName);
		Assert.False(staff.activeSelf);
	}

	// A child name the object does not hold sets nothing active or not; the tree goes on.
	[Fact]
	public void SettingAMissingChildActiveLeavesTheTreeGoingOn()
	{
		GameObject mage = new GameObject("Mage");
		GameObject staff = new GameObject("Staff");
		staff.transform.parent = mage.transform;
		// A failing child would stop the sequence before its second task, so the staff ending
		// inactive shows that the missing Wand did not fail it.
		Tree(mage, new Sequence { Children = {
			Prefabs.Set(Prefabs.Set(new SetIsActive(), "childObject", (SharedString)"Wand"), "setEnabled", (SharedBool)false),
			Prefabs.Set(Prefabs.Set(new SetIsActive(), "childObject", (SharedString)"Staff"), "setEnabled", (SharedBool)false)
		} });

		Loop.Frame();
		Assert.False(staff.activeSelf);
	}

	[Fact]
	public void ASendMessageTaskWithoutATargetSendsToItsOwnObject()
	{
		GameObject gate = new GameObject("Gate");
		SpriteRenderer sprite = gate.AddComponent<SpriteRenderer>();
		BoxCollider2D box = gate.AddComponent<BoxCollider2D>();
		gate.AddComponent<SwitchToggle>();
		// With no target set, OnSwitchEnter goes to the gate itself, and its SwitchToggle turns
		// both the sprite and the box off.
		Tree(gate, new SendMessageTransform { message = "OnSwitchEnter" });

		Loop.Frame();
		Assert.False(sprite.enabled || box.enabled);
	}

	[Fact]
	public void TheNearestTaggedObjectIsTakenOnlyWithinItsRange()
	{
		GameObject guard = new GameObject("Guard");
		// The task looks for the nearest object tagged Enemy within 10 units and stores it in the
		// tree's target variable.
		BehaviorTree tree = Tree(guard, Prefabs.Set(Prefabs.Set(Prefabs.Set(new GetNearestTag(), "tag", (SharedString)"Enemy"), "maxDistance", (SharedFloat)10f), "storeTransform", new SharedTransform { Name = "target" }), "target");
		GameObject[] enemies = new GameObject[4];
		foreach (int i in new[] { 0, 1 }) {
			enemies[i] = new GameObject("Enemy");
			enemies[i].tag = "Enemy";
			// Enemies at x 30 and x 12 both lie beyond 10, so the first frame stores nothing.
			enemies[i].transform.position = new Vector3(i == 0 ? 30f : 12f, 0f, 0f);
		}

		Loop.Frame();
		Assert.Null(((SharedTransform)tree.GetVariable("target")).Value);
		foreach (int i in new[] { 2, 3 }) {
			// The clones keep the Enemy tag; at x 5 and x 2 both are in range, and the nearer one,
			// at 2, is taken.
			enemies[i] = (GameObject)Object.Instantiate(enemies[0]);
			enemies[i].transform.position = new Vector3(i == 2 ? 5f : 2f, 0f, 0f);
		}
		Loop.Frame();
		Assert.Same(enemies[3].transform, ((SharedTransform)tree.GetVariable("target")).Value);
	}

	[Fact]
	public void WhenAnFsmHidesThePlayerTheTreeFindsNoneAndClearsItsTarget()
	{
		StartGame();
		GameObject companion = new GameObject("Companion");
		// The selector runs SetSharedTransformCustom only when FindByTag fails, and the test
		// expects that to leave the player variable empty.
		BehaviorTree tree = Tree(companion, new Selector { Children = {
			new FindByTag { tagName = "Player", storeValue = new SharedTransform { Name = "player" } },
			new SetSharedTransformCustom { targetVariable = new SharedTransform { Name = "player" } }
		} }, "player");
		PlayMakerFSM fsm = companion.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Follow").AddTransition("HIDE", "Hide");
		fsm.Fsm.AddState("Hide", new TogglePlayer { activate = false });
		SharedTransform player = (SharedTransform)tree.GetVariable("player");

		Loop.Frame();
		Assert.Same(PlayerAPI.current.transform, player.Value);
		// TogglePlayer with activate false turns the player object off, so the tree's next tick
		// finds no Player.
		fsm.SendEvent("HIDE");
		Loop.Frame();
		Assert.False(PlayerAPI.current.gameObject.activeSelf);
		Assert.Null(player.Value);
	}
}
