/*
 * Tests the start of the game. StartGame builds the _Shared root with its APIs and the player, and
 * the camera follows the player as input moves it. Walking into the first scene's doorway fades to
 * the second scene, places the player beside that scene's doorway and updates the map.
 * Program.Main, driven through the console, prints a line after each input step.
 */
using System;
using System.IO;
using Rewired;
using UnityEngine;
using Xunit;

// The start of the game: the loader scene, the doorway to the second scene, and the line the start
// prints after each step.
public class StartTests : EngineTest
{
	[Fact]
	public void TheLoaderBuildsTheSharedRootAndTheCameraFollowsThePlayer()
	{
		StartGame();

		Transform shared = GameObject.Find("_Shared").transform;
		// Each listed child must sit under _Shared; the instantiated ones carry the (Clone)
		// suffix, but the player does not.
		foreach (string child in new string[] { "databaseObj(Clone)", "ExperienceApi(Clone)", "InventoryApi(Clone)", "EntityTypeApi(Clone)", "CombatApi(Clone)", "LevelLighting(Clone)", "Notification(Clone)", "PlayerInputController(Clone)", "MenuApi(Clone)", "Hud(Clone)", "MusicApi(Clone)", "TimeTracker(Clone)", "EldradNarration(Clone)", "Map(Clone)", "Fader(Clone)", "Input(Clone)", "Player" }) {
			Assert.NotNull(shared.Find(child));
		}
		Assert.Equal(Scenes.First, MapApi.current.currentScene);
		Transform player = shared.Find("Player");
		Transform camera = Camera.main.transform;
		Assert.Same(player, camera.GetComponent<Camera2DFollow>().target);

		float cameraX = camera.position.x;
		// Holding the axis for 60 frames moves the player to between x 7 and 8 on the ground at y
		// 1, and the camera's x grows with it.
		ReInput.players.GetPlayer(0).SetAxis("Horizontal", 1f);
		Loop.Frames(60);
		ReInput.players.GetPlayer(0).SetAxis("Horizontal", 0f);
		Assert.InRange(player.position.x, 7f, 8f);
		Assert.Equal(1f, player.position.y, 2);
		Assert.True(camera.position.x > cameraX);
	}

	[Fact]
	public void WalkingThroughTheDoorwayFadesToTheSecondSceneBesideItsOppositeDoorway()
	{
		StartGame();
		Transform player = PlayerAPI.current.transform;
		// The player is placed just west of the doorway, so ten frames of walking reach it.
		player.position = new Vector3(17f, 1f, 0f);
		Animator fader = CameraFade.current.GetComponent<Animator>();

		ReInput.players.GetPlayer(0).SetAxis("Horizontal", 1f);
		Loop.Frames(10);
		ReInput.players.GetPlayer(0).SetAxis("Horizontal", 0f);
		// The fade has begun but the scene has not switched yet; it switches within 40 more
		// frames.
		Assert.True(fader.GetCurrentAnimatorStateInfo(0).IsName("FadeIn"));
		Assert.Equal(Scenes.First, Application.loadedLevelName);

		Loop.Frames(40);
		Assert.Equal(Scenes.Second, Application.loadedLevelName);
		Doorway doorway = GameObject.FindGameObjectWithTag("Doorway").GetComponent<Doorway>();
		Assert.Equal(DoorwayDirection.west, doorway.direction);
		// The second scene's doorway faces west, and the player lands 1.5 east of it, grounded.
		Assert.Equal(doorway.transform.position.x + 1.5f, player.position.x, 2);
		Assert.True(PlayerAPI.current.grounded);
		Assert.True(MapApi.current.IsVisited(Scenes.Second));
		Assert.True(MapApi.current.IsDiscovered(Scenes.First));
		Assert.False(MapApi.current.IsVisited(Scenes.First));
	}

	// The start's line after each step tells the scene loaded: the first while the doorway's fade
	// runs, the second once the player is beside its doorway.
	[Fact]
	public void TheStartTellsTheSceneLoadedWhileTheDoorwayFadesAndAfter()
	{
		TextReader input = Console.In;
		TextWriter output = Console.Out;
		StringWriter shown = new StringWriter();
		// Each input line is one step that gives one output line, and the finally block restores
		// both streams whatever Main does.
		Console.SetIn(new StringReader("Horizontal=1 140\n40\n"));
		Console.SetOut(shown);
		try {
			Program.Main(new string[0]);
		} finally {
			Console.SetIn(input);
			Console.SetOut(output);
		}
		string[] lines = shown.ToString().Split('\n');
		// The first step ends in the First scene and the second step in the Second.
		Assert.Contains(" scene=First pos=(18.56, 1.00) ", lines[0]);
		Assert.Contains(" scene=Second pos=(-17.50, 1.00) ", lines[1]);
	}
}
