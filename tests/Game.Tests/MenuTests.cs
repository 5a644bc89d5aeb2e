/*
 * Tests of the menus and HUD: equipment stat lines, the single HUD, notifications, alchemy
 * brewing, the pause window's tabs, OnGUI drawing, the menu launcher and the HUD bars. Several
 * tests check how a menu pauses the game: opening it sets Time.timeScale to 0 and turns off the
 * HUD or parts of it, and closing it restores them. Some tests call StartGame and others build
 * their objects alone.
 */
using System.Linq;
using Equipment;
using HutongGames.PlayMaker.Actions;
using Menu;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The game's menus and HUD as the scene holds them.
public class MenuTests : EngineTest
{
	[Fact]
	public void StatLinesShowThePlayersEquipmentStats()
	{
		StartGame();
		StatsPlayer player = PlayerAPI.current.GetComponent<StatsPlayer>();
		// The stats are set before the menu is made. The lines are read without running a frame.
		player.currentStats.attack = 12;
		player.currentStats.critical = 0.25f;
		Transform stats = ((GameObject)Object.Instantiate(Prefabs.EquipmentMenu())).transform.Find("Stats");

		Assert.Equal("12", stats.Find("attack/Value").GetComponent<Text>().text);
		// A critical of 0.25 is shown starting with 25. Only the start of the text is checked.
		Assert.StartsWith("25", stats.Find("critical/Value").GetComponent<Text>().text);
	}

	[Fact]
	public void ASecondHudIsDestroyedAndTheFirstStaysCurrent()
	{
		HudController first = new GameObject("HUD").AddComponent<HudController>();
		HudController second = new GameObject("HUD").AddComponent<HudController>();

		// One frame is enough to destroy the second HUD. current stays the first.
		Loop.Frame();
		Assert.True(second == null);
		Assert.True(first != null);
		Assert.Same(first, HudController.current);
	}

	[Fact]
	public void AnItemFromAnFsmIsNoticedAndALevelUpShowsAfterIt()
	{
		StartGame();
		new GameObject("Chest").AddComponent<PlayMakerFSM>().Fsm.AddState("Give", new AddItem { itemId = "BLOODTHORN", quantity = 2 });
		Loop.Frame();
		Text output = Notification.current.GetComponent<Text>();
		Assert.Equal("+2 Bloodthorn", output.text);
		Assert.True(InventoryInterface.current.IsItem("BLOODTHORN", 2));

		Skill.ExperienceApi.current.AddForagingExp(150);
		// 150 foraging experience reaches level 2. After 110 frames the item message still shows;
		// by 130 frames the level-up message has replaced it.
		Loop.Frames(110);
		Assert.Equal("+2 Bloodthorn", output.text);
		Loop.Frames(20);
		Assert.Equal("Skill Foraging now level 2", output.text);
	}

	[Fact]
	public void BrewingARecipeTakesItsIngredientsAndFillsTheSlot()
	{
		Prefabs.PotionSpidersVenom();
		StartGame();
		InventoryInterface.current.AddItem("SPIDERS_VENOM");
		InventoryInterface.current.AddItem("HANGMANS_VINE", 3);
		GameObject menu = (GameObject)Object.Instantiate(Prefabs.AlchemyMenu());
		// Slot 1 is chosen before the buy list opens, and the brewed potion lands in
		// potionBelt[1].
		AlchemyMenu.current.SetSlotIndex(1);
		AlchemyMenu.current.OpenBuy();

		menu.transform.Find("Buy/List").GetChild(0).GetComponent<GalleryItemPotion>().OnPointerClick(new PointerEventData(null));
		// Of the 3 hangman's vines, 2 are used, which leaves 1.
		Assert.Equal(1, InventoryInterface.current.GetItem("HANGMANS_VINE").quantity);
		Assert.IsType<PotionSpidersVenom>(PotionApi.current.potionBelt[1]);
		Assert.True(AlchemyMenu.current.chooseMenu.activeSelf);
	}

	[Fact]
	public void WhilePausedATabClosesThroughItsAnimationAndPrevOpensItAgain()
	{
		// timeScale is 0 before the window is made. The tab animations are still expected to
		// finish within 30 frames.
		Time.timeScale = 0f;
		GameObject menu = (GameObject)Object.Instantiate(Prefabs.PauseWindow());
		Transform window = menu.transform.Find("Window");
		WindowManager manager = window.GetComponent<WindowManager>();
		GameObject inventory = window.Find("Inventory").gameObject;
		GameObject map = window.Find("Map").gameObject;

		// NextMenu moves from Inventory to Map. Inventory ends inactive, Map's animator ends in
		// Idle, and the nav buttons swap which one is marked active.
		manager.NextMenu();
		Loop.Frames(30);
		Assert.False(inventory.activeSelf);
		Assert.True(map.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
		Assert.True(menu.transform.Find("Nav/Map").GetComponent<ActiveClick>().isActive);
		Assert.False(menu.transform.Find("Nav/Inventory").GetComponent<ActiveClick>().isActive);
		manager.PrevMenu();
		Loop.Frames(30);
		Assert.False(map.activeSelf);
		Assert.True(inventory.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
	}

	[Fact]
	public void TheManaBarIsDrawnAndTheDebugButtonPansTheCamera()
	{
		StartGame();
		GameObject ledge = new GameObject("LedgePan");
		GameObject camera = Camera.main.gameObject;
		camera.AddComponent<CameraDebug>();
		PlayerMana mana = new GameObject("Mana").AddComponent<PlayerMana>();
		Loop.Frame();
		// Two boxes are drawn at (10, 30): the 200-wide bar and a 160-wide fill, which is 160/200
		// = 80% full. The fill uses the mana's progress_full style.
		Assert.Equal(new[] { "10,30 200x16 Magic", "10,30 160x16 Magic" }, GUI.drawn.Where(d => d.control == "Box").Select(d => string.Format("{0},{1} {2}x{3} {4}", d.position.x, d.position.y, d.position.width, d.position.height, d.text)));
		Assert.Same(mana.progress_full, GUI.drawn.Last(d => d.control == "Box").style);

		// The click at (50, 70) is expected to hit the camera debug button, which sets
		// Camera2DFollow to follow LedgePan.
		GUI.Click(new Vector2(50f, 70f));
		Loop.Frame();
		Assert.Same(ledge.transform, camera.GetComponent<Camera2DFollow>().target);
	}

	[Fact]
	public void ALauncherStopsTheGameUnderItsMenuUntilTheMenuClosesAndOpensNothingWhilePaused()
	{
		StartGame();
		MenuLauncher launcher = Prefabs.MenuLauncher(Prefabs.AlchemyMenu());
		PlayMakerFSM menuFsm = GameObject.FindGameObjectWithTag("MenuApi").GetComponent<PlayMakerFSM>();
		GameObject hud = HudController.current.gameObject;

		launcher.Open();
		// Open runs twice, but only one AlchemyMenu exists.
		launcher.Open();
		Assert.Single(Object.FindObjectsOfType(typeof(AlchemyMenu)));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(menuFsm.enabled);
		Assert.False(hud.activeSelf);
		AlchemyMenu.current.Close();
		// One frame after Close, the game runs again and the menu FSM is back in Game.
		Loop.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Game", menuFsm.Fsm.ActiveStateName);
		Assert.True(hud.activeSelf);
	}

	[Fact]
	public void TheMenuButtonPausesUnderThePauseWindowAndItsResumeButtonPlaysAgain()
	{
		StartGame();
		PlayMakerFSM menuFsm = GameObject.FindGameObjectWithTag("MenuApi").GetComponent<PlayMakerFSM>();
		GameObject window = menuFsm.transform.Find("Pause").gameObject;
		GameObject healthBar = HudController.current.transform.Find("HealthBar").gameObject;
		// The Menu button is held for one frame.
		Rewired.ReInput.players.GetPlayer(0).SetButton("Menu", true);
		Loop.Frame();
		Rewired.ReInput.players.GetPlayer(0).SetButton("Menu", false);
		Assert.True(window.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(healthBar.activeSelf);

		Transform resume = window.transform.Find("Resume");
		// Hovering shows the Highlight child, and leaving hides it.
		resume.GetComponent<MenuHoverEvent>().OnPointerEnter(null);
		Assert.True(resume.Find("Highlight").gameObject.activeSelf);
		resume.GetComponent<MenuHoverEvent>().OnPointerExit(null);
		Assert.False(resume.Find("Highlight").gameObject.activeSelf);
		resume.GetComponent<ToggleMenu>().Toggle();
		Assert.Equal("Game", menuFsm.Fsm.ActiveStateName);
		Assert.False(window.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(healthBar.activeSelf);
	}

	[Fact]
	public void TheHudBarsFollowThePlayersHealthAndMagicAndGrowWithTheirMost()
	{
		StartGame();
		Transform hud = HudController.current.transform;
		Slider health = hud.Find("HealthBar").GetComponent<Slider>();
		Slider magic = hud.Find("MagicBar").GetComponent<Slider>();
		// The starting widths are 200 for health and 150 for magic.
		Assert.Equal(200f, health.GetComponent<RectTransform>().sizeDelta.x);
		Assert.Equal(150f, magic.GetComponent<RectTransform>().sizeDelta.x);

		StatsPlayer player = PlayerAPI.current.GetComponent<StatsPlayer>();
		// Taking 30 from each bar leaves 70 and 20, so they started at 100 and 50. Health width is
		// 2 per point of most health: 100 gives 200, and raising it to 150 gives 300.
		player.ReceiveDamage(30, Vector2.zero, player.transform, true);
		player.SpendMagic(30);
		player.currentStats.health = 150;
		Loop.Frame();
		Assert.Equal(70f, health.value);
		Assert.Equal(20f, magic.value);
		Assert.Equal(150f, health.maxValue);
		Assert.Equal(300f, health.GetComponent<RectTransform>().sizeDelta.x);
	}
}
