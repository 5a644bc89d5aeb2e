/*
 * Asks the shared SceneLoader to switch scenes, then finishes at once. The target can be the last
 * respawn point recorded by RespawnMonitor, a named level at a named location, or a named level
 * alone.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[Tooltip("Load a scene via ID")]
	[ActionCategory("Scenes")]
	public class LoadScene : FsmStateAction
	{
		[Tooltip("The name of the level to load. NOTE: Must be in the list of levels defined in File->Build Settings")]
		public FsmString levelName;

		[Tooltip("Specific location in the scene to load")]
		public FsmString locationId;

		[Tooltip("Force load the last respawn point")]
		public FsmBool loadRespawn;

		public override void Reset()
		{
			levelName = null;
			loadRespawn = false;
		}

		public override void OnEnter()
		{
			// Respawn wins over both text fields. Otherwise a name plus a location id uses the
			// two-argument SetScene, and a name alone uses the one-argument form. An empty name
			// loads nothing.
			if (loadRespawn.Value)
			{
				SceneLoader.current.SetScene(RespawnMonitor.lastScene, RespawnMonitor.location);
			}
			else if (!string.IsNullOrEmpty(levelName.Value) && !string.IsNullOrEmpty(locationId.Value))
				SceneLoader.current.SetScene(levelName.Value, locationId.Value);
			else if (!string.IsNullOrEmpty(levelName.Value))
				SceneLoader.current.SetScene(levelName.Value);

			Finish();
		}
	}
}
