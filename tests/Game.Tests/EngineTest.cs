using System;
using UnityEngine;

// Each test starts on an empty scene, as a new play session does.
public abstract class EngineTest : IDisposable
{
	protected EngineTest()
	{
		Loop.Reset();
		PlayerPrefs.DeleteAll();
	}

	public void Dispose()
	{
		Loop.Reset();
	}

	// The game as its start runs it: the first scene loaded and the shared root built.
	protected static void StartGame()
	{
		Scenes.Register();
		Application.LoadLevelAdditive(Scenes.First);
		Loop.Frames(3);
	}
}
