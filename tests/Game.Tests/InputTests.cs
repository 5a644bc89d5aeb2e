/*
 * Tests of how the player's input reaches the game: the interact prompt's animator flags,
 * BehaviorTree input tasks, Rewired FSM actions and InputField reads. Keys are driven through the
 * Input class, and named buttons and axes through Rewired's player 0. Frames then run through Loop
 * and the results are read back. Prompt, Press and Option are helpers shared by the tests.
 */
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Advanced.PlayerInput;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The player's input as prompts, tree tasks and FSM actions read it.
public class InputTests : EngineTest
{
	// The prompt's animator flags that are on.
	static string Prompt(GameObject owner)
	{
		// The prompt is the child named InteractKey. The result keeps only the flags whose GetBool
		// is true, in the array's fixed order, joined by spaces, so "hide mouse" means that only
		// hide and mouse are on.
		Animator key = owner.transform.Find("InteractKey").GetComponent<Animator>();
		return string.Join(" ", new[] { "hide", "keyboard", "gamepad", "mouse", "sony" }.Where(key.GetBool));
	}

	static void Press(object key)
	{
		// The key is held for exactly one frame, then released without running another frame.
		Input.SetHeld(key, true);
		Loop.Frame();
		Input.SetHeld(key, false);
	}

	// A value of one of the input tasks' own enums, by name.
	static object Option(string type, string name)
	{
		// The enum is looked up by its full name in the assembly that holds IsAxis. If the name is
		// wrong, GetType returns null and Enum.Parse throws.
		return System.Enum.Parse(typeof(IsAxis).Assembly.GetType("BehaviorDesigner.Runtime.Tasks.Advanced.PlayerInput." + type), name);
	}

	[Fact]
	public void ThePromptShowsTheIconOfTheLastDeviceAPadBeforeKeys()
	{
		StartGame();
		// After a keyboard key the expected icon flag is mouse, not keyboard.
		Press(KeyCode.W);
		GameObject plant = Prefabs.PickupPlant("BLOODTHORN", "plant-1");
		plant.transform.position = PlayerAPI.current.transform.position;
		Loop.Frames(2);
		Assert.Equal("mouse", Prompt(plant));

		// A Sony pad becomes the last active controller and is followed by another key press. The
		// later assert expects sony, so the pad is still the device shown.
		ReInput.players.GetPlayer(0).controllers.SetLastActiveController(new Controller("Sony DualShock 4", ControllerType.Joystick));
		Press(KeyCode.UpArrow);
		// Five units from the player the prompt is hidden but keeps its old icon flag, mouse. Back
		// in range it shows the pad's icon.
		plant.transform.position += new Vector3(5f, 0f, 0f);
		Loop.Frames(2);
		Assert.Equal("hide mouse", Prompt(plant));
		plant.transform.position = PlayerAPI.current.transform.position;
		Loop.Frames(2);
		Assert.Equal("sony", Prompt(plant));
	}

	[Fact]
	public void MonitorInputShowsThePromptInRangeAgainAfterAnInteract()
	{
		StartGame();
		GameObject sign = new GameObject("Sign");
		GameObject key = new GameObject("InteractKey");
		key.transform.parent = sign.transform;
		key.AddComponent<Animator>();
		key.AddComponent<InteractKey>();
		sign.AddComponent<BehaviorTree>().RootTask = new MonitorInput();
		sign.AddComponent<BehaviorManagerTick>();
		// The sign starts 1.5 units from the player, which is in range. Moving it 1 more, to 2.5,
		// takes it out of range and hides the prompt.
		sign.transform.position = PlayerAPI.current.transform.position + new Vector3(1.5f, 0f, 0f);
		Player input = ReInput.players.GetPlayer(0);

		Loop.Frame();
		Assert.Equal("keyboard", Prompt(sign));
		// While Interact is held the prompt hides. The frame after release shows it again, because
		// the sign is still in range.
		input.SetButton("Interact", true);
		Loop.Frame();
		input.SetButton("Interact", false);
		Assert.Equal("hide keyboard", Prompt(sign));
		Loop.Frame();
		Assert.Equal("keyboard", Prompt(sign));
		sign.transform.position += new Vector3(1f, 0f, 0f);
		Loop.Frame();
		Assert.Equal("hide keyboard", Prompt(sign));
	}

	[Fact]
	public void ATreeActsOnAButtonOnlyAsItGoesDownAndOnAnAxisPastItsThreshold()
	{
		GameObject unit = new GameObject("Unit");
		BehaviorTree tree = unit.AddComponent<BehaviorTree>();
		tree.SetVariable("lift", new SharedFloat());
		tree.SetVariable("run", new SharedFloat());
		// The Selector tries the Jump sequence first and tries the axis sequence only when that
		// one fails. The test therefore expects each frame to change at most one of lift and run.
		tree.RootTask = new Selector { Children = {
			new Sequence { Children = {
				Prefabs.Set(new IsInput(), "buttonName", "Jump"),
				Prefabs.Set(Prefabs.Set(new GetAxis(), "axis", Option("InputAxis", "Vertical")), "storeFloat", new SharedFloat { Name = "lift" })
			} },
			new Sequence { Children = {
				Prefabs.Set(Prefabs.Set(Prefabs.Set(new IsAxis(), "inputThreshold", (SharedFloat)0.5f), "comparison", Option("FloatComparison", "GreaterThan")), "forceAbsolute", (SharedBool)true),
				Prefabs.Set(new GetAxis(), "storeFloat", new SharedFloat { Name = "run" })
			} }
		} };
		unit.AddComponent<BehaviorManagerTick>();
		Player input = ReInput.players.GetPlayer(0);
		SharedFloat lift = (SharedFloat)tree.GetVariable("lift"), run = (SharedFloat)tree.GetVariable("run");

		// Frame one: Jump goes down, so lift gets Vertical 0.4 and run stays 0. Frame two: Jump is
		// still held but not newly down, so IsInput fails. |-0.7| is greater than 0.5, so run gets
		// -0.7, while lift keeps 0.4 even though Vertical is now 0.9. Frame three: |0.3| is not
		// greater than 0.5, so run keeps -0.7.
		input.SetAxis("Vertical", 0.4f);
		input.SetAxis("Horizontal", -0.7f);
		input.SetButton("Jump", true);
		Loop.Frame();
		Assert.Equal(new[] { 0.4f, 0f }, new[] { lift.Value, run.Value });
		input.SetAxis("Vertical", 0.9f);
		Loop.Frame();
		Assert.Equal(new[] { 0.4f, -0.7f }, new[] { lift.Value, run.Value });
		input.SetAxis("Horizontal", 0.3f);
		Loop.Frame();
		Assert.Equal(-0.7f, run.Value);
	}

	[Fact]
	public void AnFsmMovesByTheStickAndByAButtonsPressHoldAndRelease()
	{
		// held is also the storeResult of Pressed's RewiredGetButton, so the test reads the FSM's
		// result straight from it.
		FsmBool held = new FsmBool();
		PlayMakerFSM fsm = new GameObject("Menu").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Centre", new RewiredAxisEvent { upEvent = new FsmEvent("UP"), downEvent = new FsmEvent("DOWN") }).AddTransition("UP", "Up").AddTransition("DOWN", "Down");
		fsm.Fsm.AddState("Up", new RewiredGetButtonDown { sendEvent = new FsmEvent("PRESS") }).AddTransition("PRESS", "Pressed");
		fsm.Fsm.AddState("Pressed", new RewiredGetButton { storeResult = held, everyFrame = true }, new RewiredGetButtonUp { sendEvent = new FsmEvent("RELEASE") }).AddTransition("RELEASE", "Centre");
		fsm.Fsm.AddState("Down");
		Player input = ReInput.players.GetPlayer(0);

		Loop.Frame();
		// Horizontal 0.5 with Vertical 0.6 is expected to send UP, not DOWN.
		input.SetAxis("Horizontal", 0.5f);
		input.SetAxis("Vertical", 0.6f);
		Loop.Frame();
		Assert.Equal("Up", fsm.Fsm.ActiveStateName);
		input.SetAxis("Horizontal", 0f);
		input.SetAxis("Vertical", 0f);
		// None of the button actions names a button. The test expects them to respond to Interact.
		input.SetButton("Interact", true);
		Loop.Frames(2);
		Assert.Equal("Pressed", fsm.Fsm.ActiveStateName);
		Assert.True(held.Value);
		input.SetButton("Interact", false);
		// Releasing Interact makes RewiredGetButtonUp send RELEASE, which returns the FSM to
		// Centre. held then reads false.
		Loop.Frame();
		Assert.Equal("Centre", fsm.Fsm.ActiveStateName);
		Assert.False(held.Value);
		// Both axes at -1 send DOWN from Centre.
		input.SetAxis("Horizontal", -1f);
		input.SetAxis("Vertical", -1f);
		Loop.Frame();
		Assert.Equal("Down", fsm.Fsm.ActiveStateName);
	}

	[Fact]
	public void AMenuFsmSelectsAQuestAndReadsANumberTyped()
	{
		StartGame();
		GameObject journal = (GameObject)Object.Instantiate(Prefabs.Journal());
		InputField field = new GameObject("Amount").AddComponent<InputField>();
		field.text = "12.5";
		FsmFloat amount = new FsmFloat(), untouched = new FsmFloat { Value = 3f };
		Loop.Frame();

		// The quest chosen is the journal list's third entry, at index 2. Selecting it is expected
		// to fill the details title.
		GameObject well = journal.transform.Find("List").GetChild(2).gameObject;
		new GameObject("Journal").AddComponent<PlayMakerFSM>().Fsm.AddState("Open", new SetSelection { target = well }, new GetInputFloat { target = field.gameObject, storeFloat = amount }, new GetInputFloat { storeFloat = untouched });
		Loop.Frame();
		Assert.Equal("The Old Well", journal.transform.Find("Details/Title").GetComponent<Text>().text);
		// "12.5" is parsed into amount. The second GetInputFloat has no target and leaves
		// untouched at 3.
		Assert.Equal(new[] { 12.5f, 3f }, new[] { amount.Value, untouched.Value });
	}

	[Fact]
	public void AFieldHoldingNoNumberLeavesTheFloatAndTheFsmGoesOn()
	{
		InputField field = new GameObject("Amount").AddComponent<InputField>();
		field.text = "ten";
		FsmFloat amount = new FsmFloat { Value = 3f };
		PlayMakerFSM fsm = new GameObject("Form").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Read", new GetInputFloat { target = field.gameObject, storeFloat = amount }).AddTransition("FINISHED", "Done");
		fsm.Fsm.AddState("Done");

		// "ten" is not a number, so amount keeps 3. The state still finishes, so the FINISHED
		// transition reaches Done.
		Loop.Frame();
		Assert.Equal("Done", fsm.Fsm.ActiveStateName);
		Assert.Equal(3f, amount.Value);
	}
}
