// Stand-in for Rewired's Player: the host holds its actions (an axis value, or a button as 1/0);
// a frame reads the state as it was when the frame began, so a button is "down" in the first frame
// it is held and "up" in the first frame it is released. An action that only disabled map
// categories hold reads as not held.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public class Player
	{
		public readonly ControllerHelper controllers = new ControllerHelper();

		Dictionary<string, float> actions = new Dictionary<string, float>();
		Dictionary<string, float> thisFrame = new Dictionary<string, float>();
		Dictionary<string, float> lastFrame = new Dictionary<string, float>();
		int latchedFrame;

		public void SetAxis(string actionName, float value)
		{
			Latch();
			actions[actionName] = value;
		}

		public void SetButton(string actionName, bool held)
		{
			SetAxis(actionName, held ? 1f : 0f);
		}

		// The first touch in a frame keeps the state the frame began with; if no frame in between
		// touched the player, nothing changed since, so the last frame saw the same state.
		void Latch()
		{
			if (latchedFrame == Time.frameCount) {
				return;
			}
			lastFrame = latchedFrame == Time.frameCount - 1 ? thisFrame : new Dictionary<string, float>(actions);
			thisFrame = new Dictionary<string, float>(actions);
			latchedFrame = Time.frameCount;
		}

		float Value(Dictionary<string, float> state, string actionName)
		{
			float value;
			return controllers.maps.Reads(actionName) && state.TryGetValue(actionName, out value) ? value : 0f;
		}

		public float GetAxis(string actionName)
		{
			Latch();
			return Value(thisFrame, actionName);
		}

		public bool GetButton(string actionName)
		{
			return GetAxis(actionName) != 0f;
		}

		public bool GetButtonDown(string actionName)
		{
			return GetButton(actionName) && Value(lastFrame, actionName) == 0f;
		}

		public bool GetButtonUp(string actionName)
		{
			return !GetButton(actionName) && Value(lastFrame, actionName) != 0f;
		}

		public sealed class ControllerHelper
		{
			public readonly MapHelper maps = new MapHelper();
			Dictionary<ControllerType, Controller> lastActive = new Dictionary<ControllerType, Controller>();

			// The host reports the controller the player last used.
			public void SetLastActiveController(Controller controller)
			{
				lastActive[controller.type] = controller;
			}

			public Controller GetLastActiveController(ControllerType controllerType)
			{
				Controller controller;
				return lastActive.TryGetValue(controllerType, out controller) ? controller : null;
			}

			public sealed class MapHelper
			{
				Dictionary<string, bool> enabledByCategory = new Dictionary<string, bool>();
				Dictionary<string, string[]> actionsByCategory = new Dictionary<string, string[]>();

				// Host-facing setup (the input manager's data): the actions that the maps of a
				// category hold, enabled as the player starts.
				public void AddMaps(string categoryName, params string[] actionNames)
				{
					actionsByCategory[categoryName] = actionNames;
					enabledByCategory[categoryName] = true;
				}

				public void SetMapsEnabled(bool state, string categoryName)
				{
					enabledByCategory[categoryName] = state;
				}

				// An action that no category holds reads as the host holds it.
				internal bool Reads(string actionName)
				{
					bool mapped = false;
					foreach (KeyValuePair<string, string[]> category in actionsByCategory) {
						if (System.Array.IndexOf(category.Value, actionName) >= 0) {
							if (enabledByCategory[category.Key]) {
								return true;
							}
							mapped = true;
						}
					}
					return !mapped;
				}
			}
		}
	}
}
