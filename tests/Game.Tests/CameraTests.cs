/*
 * Checks the following camera's start position, look-ahead and boundary, a zone's zoom over time,
 * and the switch to a cutscene camera and back.
 */
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

// The camera following the player, its zones and the cutscenes' camera actions.
public class CameraTests : EngineTest
{
	[Fact]
	public void TheCameraLooksAheadOfThePlayerAndStaysInsideTheBoundary()
	{
		StartGame();
		Transform camera = Camera.main.transform;
		Assert.Equal(3f, camera.position.x, 3);
		Assert.Equal(1f, camera.position.y, 3);

		PlayerAPI.current.transform.position = new Vector3(15f, 1f, 0f);
		Loop.Frames(200);
		// At size 5 the half width is 5 · 1280 / 720 ≈ 8.89 (Camera's HalfWidth on the 1280x720
		// Screen). The view's right edge therefore stops at x = 20, which puts the centre at about
		// 11.11.
		Assert.Equal(20f - 5f * 1280f / 720f, camera.position.x, 3);
		Assert.Equal(-10f, camera.position.z);
	}

	[Fact]
	public void AnAdjustmentZoneMovesTheCameraToItsOffsetAndSizeOverItsDuration()
	{
		StartGame();
		SceneLoader.current.SetScene(Scenes.Second);
		Loop.Frames(2);
		Camera2DFollow follow = Camera2DFollow.current;

		PlayerAPI.current.transform.position = new Vector3(5f, 1f, 0f);
		Loop.Frames(30);
		// Partway through the zone's duration, the size lies between the starting 5 and the target
		// 7.
		Assert.InRange(follow.camera.orthographicSize, 5.5f, 6.5f);
		Loop.Frames(40);
		Assert.Equal(7f, follow.camera.orthographicSize);
		Assert.Equal(new Vector3(0f, 2f, 0f), follow.offsetPos);
	}

	[Fact]
	public void ACutsceneSwitchesToItsCameraAndBackToTheFollowingOneReadjusted()
	{
		StartGame();
		GameObject follow = Camera.main.gameObject;
		GameObject cutsceneCamera = new GameObject("CutsceneCamera");
		cutsceneCamera.AddComponent<Camera>();
		PlayMakerFSM fsm = new GameObject("Cutscene").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Start", new CameraAdjustment2d { offset = new Vector2(0f, 3f), zoom = 8f }, new SetMainCamera2d { gameObject = cutsceneCamera }).AddTransition("END", "End");
		fsm.Fsm.AddState("End", new SetMainCamera2d { restoreOriginal = true }, new CameraAdjustment2d());
		Loop.Frame();
		// Camera.main takes the first enabled camera of an active object tagged MainCamera. So the
		// cutscene camera must now be that camera, while the following camera's object is switched
		// off.
		Assert.Same(cutsceneCamera, Camera.main.gameObject);
		Assert.False(follow.activeSelf);
		// The adjustment reaches the following camera even while its object is inactive.
		Assert.Equal(8f, follow.GetComponent<Camera>().orthographicSize);

		// No frame runs between END and these asserts, so the switch back and the readjustment
		// both happen inside SendEvent.
		fsm.SendEvent("END");
		Assert.Same(follow, Camera.main.gameObject);
		Assert.False(cutsceneCamera.activeSelf);
		Assert.Equal(5f, follow.GetComponent<Camera>().orthographicSize);
		Assert.Equal(new Vector3(3f, 2f, -10f), follow.transform.position);
	}
}
