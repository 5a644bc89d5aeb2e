using System;
using System.Reflection;
using UnityEngine;

// Each test starts on an empty scene, as a new play session does.
public abstract class EngineTest : IDisposable
{
	protected EngineTest()
	{
		Loop.Reset();
		ResetGameStatics();
		PlayerPrefs.DeleteAll();
	}

	public void Dispose()
	{
		Loop.Reset();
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
}
