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
}
