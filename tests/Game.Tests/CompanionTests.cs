/*
 * Tests start the game, then drive its companion through CompanionManager.current, through
 * PlayMaker actions and through frames of the loop. Run puts one action in a fresh FSM whose TRUE
 * and FALSE transitions lead to states of those names, so the active state after a frame tells
 * which event the action fired. CastAt points the companion's tree variable at a foe, plays its
 * Cast state and steps frames until the foe's health leaves 30, then gives back the missile.
 * Around calls whose log is checked, Console.Error is swapped for a StringWriter and restored in a
 * finally, so a failing assert still gives later tests the real stream.
 */
using System.IO;
using BehaviorDesigner.Runtime;
using Companion;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Rewired;
using UnityEngine;
using Xunit;

// The companion of the started game: its roster, its missile and familiar, its speech.
public class CompanionTests : EngineTest
{
	// Runs the action in the first state of a new FSM, whose TRUE and FALSE events lead to states
	// of those names, and gives the state it ends in.
	static string Run(FsmStateAction action)
	{
		// Each call builds its own FSM on a new object, so one action's events never reach another
		// run's states.
		PlayMakerFSM fsm = new GameObject("Fsm").AddComponent<PlayMakerFSM>();
		// The action sits in the first state added, the one the FSM starts in.
		fsm.Fsm.AddState("Run", action).AddTransition("TRUE", "True").AddTransition("FALSE", "False");
		fsm.Fsm.AddState("True");
		fsm.Fsm.AddState("False");
		// One frame runs the action and any transition it fires; an action that fires neither
		// event leaves the FSM in "Run", and a test expecting "True" or "False" then fails.
		Loop.Frame();
		return fsm.Fsm.ActiveStateName;
	}

	/// <summary>
	/// These events carry the names of the transitions Run adds, which is how an action's trueEvent
	/// or falseEvent reaches the state of the same name.
	/// </summary>
	static readonly FsmEvent True = new FsmEvent("TRUE");
	static readonly FsmEvent False = new FsmEvent("FALSE");

	[Fact]
	public void TheStartedGameHasItsCompanionAtThePlayersSideAfterEachSceneLoad()
	{
		StartGame();
		CompanionManager manager = CompanionManager.current;
		Transform player = PlayerAPI.current.transform;
		// In a new game the companion is Fray, a child of the manager, at the player's x and at y
		// 0.
		Assert.Equal("Fray(Clone)", manager.npc.name);
		Assert.Same(manager.transform, manager.npc.transform.parent);
		Assert.Equal(new Vector3(player.position.x, 0f, 0f), manager.npc.transform.position);

		// Kept to check that the scene load replaces the companion rather than moving it; a
		// destroyed object compares equal to null.
		GameObject first = manager.npc;
		Walk(new Vector3(17f, 1f, 0f), 1f);
		Assert.Equal(Scenes.Second, Application.loadedLevelName);
		Assert.True(first == null);
		Assert.Equal("Fray(Clone)", manager.npc.name);
		// The new companion is placed at the player's x, checked to one decimal place.
		Assert.Equal(player.position.x, manager.npc.transform.position.x, 1);

		// It follows the player on the ground through its pathfinding mover.
		ReInput.players.GetPlayer(0).SetAxis("Horizontal", 1f);
		Loop.Frames(60);
		ReInput.players.GetPlayer(0).SetAxis("Horizontal", 0f);
		Loop.Frames(120);
		Assert.InRange(player.position.x - manager.npc.transform.position.x, -1f, 1f);
		Assert.Equal(0f, manager.npc.transform.position.y);
	}

	[Fact]
	public void TheFsmActionsUnlockSetAndCheckTheCompanions()
	{
		StartGame();
		CompanionManager manager = CompanionManager.current;
		Assert.Equal("False", Run(new IsCompanionUnlocked { companionId = "sa", trueEvent = True, falseEvent = False }));
		// With any set and no id given, the check already passes in a new game, while "sa" alone
		// fails.
		Assert.Equal("True", Run(new IsCompanionUnlocked { any = true, trueEvent = True, falseEvent = False }));
		// For the starting companion, a Vault door can be unlocked and a Magic door cannot.
		Assert.Equal("True", Run(new CompanionCanUnlock { doorTypeId = "Vault", trueEvent = True, falseEvent = False }));
		Assert.Equal("False", Run(new CompanionCanUnlock { doorTypeId = "Magic", trueEvent = True, falseEvent = False }));
		// UnlockCompanion has no events, so only its effect matters, not the state Run returns.
		Run(new UnlockCompanion { companionId = "sa" });
		Assert.Equal("True", Run(new IsCompanionUnlocked { companionId = "sa", trueEvent = True, falseEvent = False }));

		FsmGameObject stored = new FsmGameObject();
		// SetCompanion spawns Sa under the manager at the player's x and writes it to the stored
		// variable, which GetCompanion then gives back as the same object.
		Run(new SetCompanion { companionId = "sa", storeCompanion = stored });
		Assert.Equal("Sa(Clone)", stored.Value.name);
		Assert.Same(manager.transform, stored.Value.transform.parent);
		Assert.Equal(PlayerAPI.current.transform.position.x, stored.Value.transform.position.x);
		Assert.Equal("True", Run(new IsCompanionId { companionId = "sa", trueEvent = True, falseEvent = False }));
		FsmGameObject got = new FsmGameObject();
		Run(new GetCompanion { store = got });
		Assert.Same(stored.Value, got.Value);

		// Moving the companion under another object gives RestoreCompanionParent something to
		// undo.
		stored.Value.transform.parent = new GameObject("Lift").transform;
		Run(new RestoreCompanionParent());
		Assert.Same(manager.transform, stored.Value.transform.parent);
		// Toggling off deactivates the companion without destroying it.
		Run(new ToggleCompanion { active = false });
		Assert.False(stored.Value.activeSelf);
	}

	[Fact]
	public void ADisablerHidesTheCompanionWhileItIsThere()
	{
		StartGame();
		CompanionManager manager = CompanionManager.current;
		GameObject disabler = Prefabs.CompanionDisabler();
		// One frame after the disabler appears the companion is gone, and SetNpc while it stays
		// spawns nothing.
		Loop.Frame();
		Assert.Null(manager.npc);
		manager.SetNpc("sa");
		Assert.Null(manager.npc);

		Object.Destroy(disabler);
		// With the disabler destroyed, the companion last asked for comes back: Sa, not Fray.
		Loop.Frame();
		Assert.Equal("Sa(Clone)", manager.npc.name);
	}

	// A disabler that wakes before the shared root's manager logs nothing and hides nothing, then or
	// when it goes.
	[Fact]
	public void ADisablerAwakeBeforeTheManagerLeavesTheCompanionBe()
	{
		// The disabler is made before StartGame, so no manager exists yet; it must log nothing
		// then, and destroying it later must keep the same Fray instance.
		TextWriter console = System.Console.Error;
		StringWriter log = new StringWriter();
		System.Console.SetError(log);
		GameObject disabler;
		try {
			disabler = Prefabs.CompanionDisabler();
		} finally {
			System.Console.SetError(console);
		}
		Assert.Equal("", log.ToString());
		StartGame();
		GameObject fray = CompanionManager.current.npc;
		Assert.Equal("Fray(Clone)", fray.name);
		Object.Destroy(disabler);
		Loop.Frame();
		Assert.Same(fray, CompanionManager.current.npc);
	}

	[Fact]
	public void SettingAnUnknownCompanionLogsAndKeepsTheCurrentOne()
	{
		StartGame();
		GameObject fray = CompanionManager.current.npc;
		TextWriter console = System.Console.Error;
		StringWriter log = new StringWriter();
		System.Console.SetError(log);
		try {
			// An unknown id logs its name, and the current companion stays, still matched by its
			// lowercase id.
			Run(new SetCompanion { companionId = "nobody" });
		} finally {
			System.Console.SetError(console);
		}
		Assert.Contains("Companion record nobody doesn't exist", log.ToString());
		Assert.Same(fray, CompanionManager.current.npc);
		Assert.True(CompanionManager.current.IsNpc("fray"));
	}

	// The companion casts at an enemy; the frames run until the missile hits.
	static GameObject CastAt(Stats enemy)
	{
		GameObject companion = CompanionManager.current.npc;
		((SharedTransform)companion.GetComponent<Behavior>().GetVariable("magicMissileTarget")).Value = enemy.transform;
		companion.GetComponent<Animator>().Play("Cast");
		// Twenty frames let the Cast state launch the missile, whose FSM must then be running.
		Loop.Frames(20);
		GameObject missile = GameObject.Find("MagicMissile(Clone)");
		Assert.True(missile.GetComponent<PlayMakerFSM>().enabled);
		// The loop stops once health leaves the foe's full 30 or after 300 frames, so a missile
		// that never hits fails at the caller's health check instead of hanging.
		for (int frame = 0; frame < 300 && enemy.health == 30; frame++) {
			Loop.Frame();
		}
		return missile;
	}

	[Fact]
	public void TheCompanionsMissileFliesToItsTargetHitsItOnceAndFadesAndItsFamiliarFollowsIt()
	{
		StartGame();
		GameObject companion = CompanionManager.current.npc;
		GameObject familiar = GameObject.Find("Familiar(Clone)");
		Assert.Equal(new Vector3(0f, 1f, 0f), familiar.transform.position);

		Stats enemy = Foe(6f);
		GameObject missile = CastAt(enemy);
		// One hit costs the foe 4: 30 - 4 = 26.
		Assert.Equal(26, enemy.health);
		Assert.True(missile.transform.Find("Burst").gameObject.activeSelf);
		Assert.False(missile.transform.Find("Light").gameObject.activeSelf);
		Assert.False(missile.transform.Find("Trail").GetComponent<ParticleSystem>().enableEmission);
		// Twenty-five frames after the hit the foe still has 26, so the missile hits once; ten
		// frames more and the missile is gone.
		Loop.Frames(25);
		Assert.Equal(26, enemy.health);
		Assert.True(missile != null);
		Loop.Frames(10);
		Assert.True(missile == null);

		Run(new ToggleCompanion { active = false });
		Assert.False(familiar.activeSelf);
		// Removing the companion also destroys its familiar within two frames.
		CompanionManager.current.RemoveNpc();
		Loop.Frames(2);
		Assert.True(companion == null);
		Assert.True(familiar == null);
	}

	// A missile that has hit keeps its hit box off as it fades: a foe it then touches takes nothing.
	[Fact]
	public void AMissileThatHasHitHurtsNoOneElseWhileItFades()
	{
		StartGame();
		GameObject missile = CastAt(Foe(6f));
		// The second foe stands where the faded missile is, so any live hit box would touch it.
		Stats second = Foe(missile.transform.position.x);
		Loop.Frames(10);
		Assert.Equal(30, second.health);
	}

	[Fact]
	public void TheCompanionTalksAndPlaysAConversationWithItsBubble()
	{
		StartGame();
		DialogueBubble bubble = CompanionManager.current.npc.GetComponentInChildren<DialogueBubble>();
		Animator anim = bubble.GetComponent<Animator>();
		UnityEngine.UI.Text text = bubble.GetComponentInChildren<UnityEngine.UI.Text>();
		// The line shows at once, and the bubble is told to show and to fade out.
		Run(new CompanionTalk { textLine = "Look out!", displayTime = 2f });
		Assert.Equal("Look out!", text.text);
		Assert.True(anim.GetBool("show") && anim.GetBool("fadeOut"));
		Loop.Frames(60);
		// After 60 frames of a two-second display, fadeTime is about one; the range allows for
		// frame timing.
		Assert.InRange(anim.GetFloat("fadeTime"), 0.9f, 1.05f);
		FsmGameObject stored = new FsmGameObject();
		Run(new GetCompanionDialogueBubble { store = stored });
		Assert.Same(bubble.gameObject, stored.Value);

		Transform speaker = new GameObject("Speaker").transform;
		// The speaker starts at scale x 2; during the conversation it is turned to -1, and at the
		// end its 2 is back.
		speaker.localScale = new Vector3(2f, 1f, 1f);
		GameObject conversation = Prefabs.CompanionConversation(speaker);
		PlayMakerFSM fsm = new GameObject("Fsm").AddComponent<PlayMakerFSM>();
		// The FSM stays in Talk while the lines play and moves to Done only when the conversation
		// fires DONE.
		fsm.Fsm.AddState("Talk", new StartCompanionConversation {
			dialogueBubbleTarget = conversation.transform.Find("Companion").gameObject, completeEvent = new FsmEvent("DONE")
		}).AddTransition("DONE", "Done");
		fsm.Fsm.AddState("Done");
		Loop.Frames(40);
		Assert.Equal("Hello", text.text);
		Assert.Equal(new Vector3(-1f, 1f, 1f), speaker.localScale);
		Loop.Frames(30);
		Assert.False(anim.GetBool("show"));
		Loop.Frames(80);
		Assert.Equal("Bye", text.text);
		Assert.Equal("Talk", fsm.Fsm.ActiveStateName);
		Loop.Frames(40);
		Assert.Equal("Done", fsm.Fsm.ActiveStateName);
		Assert.Equal(new Vector3(2f, 1f, 1f), speaker.localScale);
	}

	[Fact]
	public void ALongLineShowsInChunksOnePerDisplayTimeAndAnEmptyOneAsAnEmptyBubble()
	{
		StartGame();
		DialogueBubble bubble = CompanionManager.current.npc.GetComponentInChildren<DialogueBubble>();
		// A one-second display time sets the pace at which chunks change.
		bubble.displayTime = 1f;
		DialogueBubbleDebug debug = bubble.gameObject.AddComponent<DialogueBubbleDebug>();
		Prefabs.Set(debug, "dialogueBubble", bubble);
		UnityEngine.UI.InputField input = bubble.gameObject.AddComponent<UnityEngine.UI.InputField>();
		// Fourteen characters show as a first chunk of twelve and then "mn", the switch falling
		// between frame 58 and frame 62.
		input.text = "abcdefghijklmn";
		Prefabs.Set(debug, "input", input);

		debug.SetTextMulti();
		UnityEngine.UI.Text text = bubble.GetComponentInChildren<UnityEngine.UI.Text>();
		Assert.Equal("abcdefghijkl", text.text);
		Loop.Frames(58);
		Assert.Equal("abcdefghijkl", text.text);
		Loop.Frames(4);
		Assert.Equal("mn", text.text);

		bubble.Hide();
		input.text = "";
		// An empty line still shows the bubble, with empty text.
		debug.SetTextMulti();
		Assert.Equal("", text.text);
		Assert.True(bubble.GetComponent<Animator>().GetBool("show"));
	}
}
