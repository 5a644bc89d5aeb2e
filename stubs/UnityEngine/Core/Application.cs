// Stand-in for Unity's UnityEngine.Application: levels are built by builders that the host
// registers, in place of scene files.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		internal static Dictionary<string, Action> levels = new Dictionary<string, Action>();

		public static string loadedLevelName = "";

		public static bool isPlaying {
			get { return true; }
		}

		public static void RegisterLevel(string name, Action build)
		{
			levels[name] = build;
		}

		// The level is built at the end of the frame, after that frame's destroys.
		public static void LoadLevelAdditive(string name)
		{
			Action build;
			if (!levels.TryGetValue(name, out build)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Loop.endOfFrame.Add(() => {
				Scene.RunDestroys();
				loadedLevelName = name;
				Scene.Build(build);
			});
		}

		// No browser here: the address asked for last is kept, for the host to read.
		public static string openedURL;

		public static void OpenURL(string url)
		{
			openedURL = url;
		}
	}
}
