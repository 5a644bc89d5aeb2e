using UnityEngine;

/// <summary>
/// The game's scenes, which Unity would load from scene files: the first holds the loader and
/// the player, and a doorway at each far side joins it to the second; the player wakes on the boat
/// after its first death.
/// </summary>
public static class Scenes
{
	public const string First = "First";
	public const string Second = "Second";
	public const string CharBoat = "CharBoat";

	// The assets the start and the player look up, and the scenes, made known to the engine.
	public static void Register()
	{
		Prefabs.Layers();
		Prefabs.Fader();
		Prefabs.Map();
		Prefabs.Input();
		Prefabs.MainCamera();
		Prefabs.EmptyGameObject();
		Prefabs.Database();
		Prefabs.ExperienceApi();
		Prefabs.InventoryApi();
		Prefabs.EntityTypeApi();
		Prefabs.CombatApi();
		Prefabs.LevelLighting();
		Prefabs.Notification();
		Prefabs.PickupBag();
		Prefabs.InputMaps();
		Prefabs.Skills();
		Prefabs.DecisionApi();
		Prefabs.DialogueManager();
		Prefabs.PlayerInputController();
		Prefabs.MenuApi();
		Prefabs.Hud();
		Prefabs.MusicApi();
		Prefabs.TimeTracker();
		Prefabs.EldradNarration();
		Prefabs.EventSystem();
		Prefabs.EquipmentItems();
		Prefabs.PotionRoseRed();
		Prefabs.PotionSeraphimBrew();
		Prefabs.PotionSpidersVenom();
		Prefabs.PathfinderMap(new Vector2(50f, 20f), new Vector2(0f, 5f));
		Prefabs.CompanionManager();
		Application.RegisterLevel(First, () => {
			Prefabs.Loader();
			Prefabs.Player().transform.position = new Vector3(0f, 1f, 0f);
			Prefabs.Ground(50f);
			Prefabs.CameraBoundary(40f, 20f);
			Prefabs.Doorway(DoorwayDirection.east, 19f);
			Prefabs.RespawnZone(0f);
			Prefabs.RespawnDoorway(0.5f);
			Object.Instantiate(Resources.Load("PathfinderMap"));
		});
		Application.RegisterLevel(Second, () => {
			Prefabs.Ground(50f);
			Prefabs.CameraBoundary(50f, 20f);
			Prefabs.Doorway(DoorwayDirection.west, -19f);
			Prefabs.CameraAdjustmentZone(5f, new Vector2(0f, 2f), 7f, 1f);
			Object.Instantiate(Resources.Load("PathfinderMap"));
			Prefabs.Stairs(new Vector3(6f, 0f, 0f), new Vector3(10f, 2f, 0f));
			Prefabs.Ground(4f).transform.position = new Vector3(12f, 1f, 0f);
			Prefabs.BombThrower(new Vector3(13.5f, 2.5f, 0f));
			// A chest to open and a crate to break, past the encounter.
			Prefabs.DropProfiles();
			Prefabs.Chest("second-chest", "RUBY", 2).transform.position = new Vector3(-2f, 0.5f, 0f);
			Prefabs.Crate("second-crate", "crate").transform.position = new Vector3(2.5f, 0.5f, 0f);
			Prefabs.RespawnZone(-16.5f);
			Prefabs.RespawnDoorway(-16f);
			Prefabs.Ladder(-9f, 1f, 4.25f);
			Prefabs.Platform(-6f, 3.25f, 4f);
			Prefabs.Encounter("second-encounter-grat", -10f, 12f);
			Prefabs.Switch(15.5f, Prefabs.Door(17.5f), false);
			Prefabs.Water(new Vector3(21.5f, 0.75f, 0f), 5f, 1.5f);
			Prefabs.FloatingCrate(new Vector3(22f, 1.5f, 0f), 1.5f);
			Prefabs.Parallax();
		});
		Application.RegisterLevel(CharBoat, () => {
			Prefabs.Ground(50f);
			Prefabs.CameraBoundary(40f, 20f);
			Object.Instantiate(Resources.Load("PathfinderMap"));
			Prefabs.BoatWake(10f, Second);
		});
	}
}
