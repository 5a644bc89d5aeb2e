using Menu;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's menus and HUD as the scene holds them.
public class MenuTests : EngineTest
{
	[Fact]
	public void StatLinesShowThePlayersEquipmentStats()
	{
		StatsPlayer player = StatsTests.Player();
		player.currentStats.attack = 12;
		player.currentStats.critical = 0.25f;

		Assert.Equal("12", StatLine("attack").text);
		Assert.StartsWith("25", StatLine("critical").text);
	}

	// A stat line as the menu lays it out: the MenuStat with its "Value" text child.
	static Text StatLine(string stat)
	{
		GameObject line = new GameObject(stat);
		line.SetActive(false);
		MenuStat menuStat = line.AddComponent<MenuStat>();
		Prefabs.Set(menuStat, "statType", System.Enum.Parse(typeof(MenuStat).Assembly.GetType("Menu.StatType"), stat));
		GameObject value = new GameObject("Value");
		value.transform.parent = line.transform;
		Text text = value.AddComponent<Text>();
		line.SetActive(true);
		return text;
	}

	[Fact]
	public void ASecondHudIsDestroyedAndTheFirstStaysCurrent()
	{
		// A new play session starts with no HUD made yet.
		typeof(HudController).GetField("created", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		HudController first = new GameObject("HUD").AddComponent<HudController>();
		HudController second = new GameObject("HUD").AddComponent<HudController>();

		Loop.Frame();
		Assert.True(second == null);
		Assert.True(first != null);
		Assert.Same(first, HudController.current);
	}
}
