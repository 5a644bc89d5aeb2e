using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// The start: it makes the prefabs and scenes known to the engine, loads the first scene and runs
// the frame loop. Each line of standard input is one step: the Rewired actions held through it,
// then how many frames it lasts, e.g.
//   Horizontal=1 Jump 30
// "Name=value" holds an axis at value, a name alone holds a button (1), actions the line does not
// name are let go, and a line without a count lasts one frame. After each step one line tells
// what the game shows: the frame, the scene loaded, the player's position, health and magic
// (now/most), gold and the message on screen:
//   frame 31 scene=First pos=(3.84, 1.00) health=100/100 magic=50/50 gold=0 note=""
// End of input ends the program.
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Application.LoadLevelAdditive(Scenes.First);
		Loop.Frame();
		Rewired.Player input = Rewired.ReInput.players.GetPlayer(0);
		HashSet<string> held = new HashSet<string>();
		string line;
		while ((line = Console.ReadLine()) != null) {
			int frames = 1;
			HashSet<string> named = new HashSet<string>();
			foreach (string word in line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)) {
				int count;
				if (int.TryParse(word, out count)) {
					frames = count;
					continue;
				}
				string[] action = word.Split('=');
				input.SetAxis(action[0], action.Length > 1 ? float.Parse(action[1], CultureInfo.InvariantCulture) : 1f);
				named.Add(action[0]);
			}
			foreach (string action in held) {
				if (!named.Contains(action)) {
					input.SetAxis(action, 0f);
				}
			}
			held = named;
			Loop.Frames(frames);
			Console.WriteLine(Shown());
		}
	}

	// Read from the game's own objects.
	static string Shown()
	{
		StatsPlayer player = PlayerAPI.current.GetComponent<StatsPlayer>();
		Vector3 position = player.transform.position;
		return string.Format(CultureInfo.InvariantCulture, "frame {0} scene={1} pos=({2:0.00}, {3:0.00}) health={4}/{5} magic={6}/{7} gold={8} note=\"{9}\"",
			Time.frameCount, Application.loadedLevelName, position.x, position.y,
			player.health, player.currentStats.health, player.magic, player.currentStats.magic,
			InventoryInterface.current.GetItem("GOLD").quantity, Menu.Notification.current.GetComponentInChildren<UnityEngine.UI.Text>().text);
	}
}
