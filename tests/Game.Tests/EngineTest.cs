using System;
using System.Reflection;
using UnityEngine;

// Each test starts on an empty scene, as a new play session does.
public abstract class EngineTest : IDisposable
{
	protected EngineTest()
	{
		NewSession();
		PlayerPrefs.DeleteAll();
	}

	public void Dispose()
	{
		Loop.Reset();
	}

	// Ends the play session as quitting the game does: a new one starts as a new process, with
	// only what was saved (PlayerPrefs) kept.
	protected static void NewSession()
	{
		Loop.Reset();
		ResetGameStatics();
	}

	// The game's static fields as a new process starts them: no object of an earlier session, and
	// the values the game's own scripts change at their initial ones.
	static void ResetGameStatics()
	{
		foreach (Type type in typeof(PlayerAPI).Assembly.GetTypes()) {
			if (type.ContainsGenericParameters) {
				continue;
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (!field.IsInitOnly && !field.IsLiteral && typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)) {
					field.SetValue(null, null);
				}
			}
		}
		typeof(Menu.HudController).GetField("created", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		RespawnMonitor.lastScene = "BattlefieldC";
		PlayerJump.jumping = false;
		WaterSplash.inWater = false;
		EncounterContainer.activeUnits.Clear();
	}

	// The game as its start runs it: the first scene loaded and the shared root built.
	protected static void StartGame()
	{
		Scenes.Register();
		Application.LoadLevelAdditive(Scenes.First);
		Loop.Frames(3);
	}

	// An older scene as the game starts in it: its loader builds the shared root around its
	// legacy player, who stands on the scene's ground of the given width; gives the player.
	protected static Transform StartLegacyGame(float ground)
	{
		Scenes.Register();
		Application.RegisterLevel("Legacy", () => {
			Prefabs.Loader();
			Prefabs.LegacyPlayer().transform.position = new Vector3(0f, 1f, 0f);
			Prefabs.Ground(ground);
		});
		Application.LoadLevelAdditive("Legacy");
		Loop.Frames(3);
		return GameObject.Find("_Shared/Player").transform;
	}

	// A foe that stands its ground: the enemy prefab on the ground at x, its tree off and its body
	// kinematic, so that neither it nor a hit moves it.
	protected static Stats Foe(float x)
	{
		GameObject foe = Prefabs.Enemy("Grat", new Vector3(x, 0.5f, 0f));
		foe.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
		foe.GetComponent<Rigidbody2D>().isKinematic = true;
		return foe.GetComponent<Stats>();
	}

	// The player presses Interact for a frame, and lets go.
	protected static void Interact()
	{
		Rewired.ReInput.players.GetPlayer(0).SetButton("Interact", true);
		Loop.Frame();
		Rewired.ReInput.players.GetPlayer(0).SetButton("Interact", false);
		Loop.Frame();
	}

	// An FSM on the owner runs the actions in its one state for a frame.
	protected static void Run(GameObject owner, params HutongGames.PlayMaker.FsmStateAction[] actions)
	{
		owner.AddComponent<PlayMakerFSM>().Fsm.AddState("Run", actions);
		Loop.Frame();
	}

	// The player walks from a point through the doorway beside it into the next scene.
	protected static void Walk(Vector3 from, float way)
	{
		PlayerAPI.current.transform.position = from;
		Rewired.ReInput.players.GetPlayer(0).SetAxis("Horizontal", way);
		Loop.Frames(10);
		Rewired.ReInput.players.GetPlayer(0).SetAxis("Horizontal", 0f);
		Loop.Frames(40);
	}
}
