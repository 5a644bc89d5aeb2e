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
		Loop.Frames(110);
		Assert.Equal("+2 Bloodthorn", output.text);
		Loop.Frames(20);
		Assert.Equal("Skill Foraging now level 2", output.text);
	}

	[Fact]
	public void AFilterShowsOnlyItsCategoryAndAllShowsEveryItem()
	{
		StartGame();
		foreach (string item in new string[] { "BLOODTHORN", "RUBY", "SERAPHIM_VIAL", "LEGENDARY_CHEESE", "ROSE_RED" }) {
			InventoryInterface.current.AddItem(item);
		}
		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject menu = (GameObject)Object.Instantiate(Prefabs.InventoryMenu());
		Loop.Frame();
		Transform gallery = menu.transform.Find("Gallery");
		Transform filters = menu.transform.Find("Filters");
		InventoryFilterManager manager = filters.GetComponent<InventoryFilterManager>();
		Text title = menu.transform.Find("FilterTitle").GetComponent<Text>();
		Scrollbar scrollbar = menu.GetComponentInChildren<Scrollbar>();

		manager.SetFilter(filters.Find("Ingredients").gameObject);
		Assert.Equal(new[] { "Bloodthorn" }, Shown(gallery));
		Assert.Equal("INGREDIENTS", title.text);
		Assert.Equal(1f, scrollbar.value);
		manager.SetFilter(filters.Find("Misc").gameObject);
		Assert.Equal(new[] { "Legendary Cheese", "Rose Red" }, Shown(gallery));
		manager.SetFilter(filters.Find("All").gameObject);
		Assert.Equal(new[] { "Bloodthorn", "Ruby", "Seraphim Vial", "Legendary Cheese", "Rose Red" }, Shown(gallery));
		Assert.Equal("All", title.text);
	}

	static string[] Shown(Transform gallery)
	{
		return gallery.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<GalleryItem>().displayName).ToArray();
	}

	[Fact]
	public void BrewingARecipeTakesItsIngredientsAndFillsTheSlot()
	{
		Prefabs.PotionSpidersVenom();
		StartGame();
		InventoryInterface.current.AddItem("SPIDERS_VENOM");
		InventoryInterface.current.AddItem("HANGMANS_VINE", 3);
		GameObject menu = (GameObject)Object.Instantiate(Prefabs.AlchemyMenu());
		AlchemyMenu.current.SetSlotIndex(1);
		AlchemyMenu.current.OpenBuy();

		menu.transform.Find("Buy/List").GetChild(0).GetComponent<GalleryItemPotion>().OnPointerClick(new PointerEventData(null));
		Assert.Equal(1, InventoryInterface.current.GetItem("HANGMANS_VINE").quantity);
		Assert.IsType<PotionSpidersVenom>(PotionApi.current.potionBelt[1]);
		Assert.True(AlchemyMenu.current.chooseMenu.activeSelf);
	}

	[Fact]
	public void WhilePausedATabClosesThroughItsAnimationAndPrevOpensItAgain()
	{
		Time.timeScale = 0f;
		GameObject menu = (GameObject)Object.Instantiate(Prefabs.PauseWindow());
		Transform window = menu.transform.Find("Window");
		WindowManager manager = window.GetComponent<WindowManager>();
		GameObject inventory = window.Find("Inventory").gameObject;
		GameObject map = window.Find("Map").gameObject;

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
		Assert.Equal(new[] { "10,30 200x16 Magic", "10,30 160x16 Magic" }, GUI.drawn.Where(d => d.control == "Box").Select(d => string.Format("{0},{1} {2}x{3} {4}", d.position.x, d.position.y, d.position.width, d.position.height, d.text)));
		Assert.Same(mana.progress_full, GUI.drawn.Last(d => d.control == "Box").style);

		GUI.Click(new Vector2(50f, 70f));
		Loop.Frame();
		Assert.Same(ledge.transform, camera.GetComponent<Camera2DFollow>().target);
	}

	[Fact]
	public void ALauncherStopsTheGameUnderItsMenuUntilTheMenuClosesAndOpensNothingWhilePaused()
	{
		StartGame();
		MenuLauncher launcher = new GameObject("AlchemyTable").AddComponent<MenuLauncher>();
		Prefabs.Set(launcher, "menuPrefab", Prefabs.AlchemyMenu());
		PlayMakerFSM menuFsm = GameObject.FindGameObjectWithTag("MenuApi").GetComponent<PlayMakerFSM>();
		GameObject hud = HudController.current.gameObject;

		launcher.Open();
		launcher.Open();
		Assert.Single(Object.FindObjectsOfType(typeof(AlchemyMenu)));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(menuFsm.enabled);
		Assert.False(hud.activeSelf);
		AlchemyMenu.current.Close();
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
		Rewired.ReInput.players.GetPlayer(0).SetButton("Menu", true);
		Loop.Frame();
		Rewired.ReInput.players.GetPlayer(0).SetButton("Menu", false);
		Assert.True(window.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(healthBar.activeSelf);

		Transform resume = window.transform.Find("Resume");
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
		Assert.Equal(200f, health.GetComponent<RectTransform>().sizeDelta.x);
		Assert.Equal(150f, magic.GetComponent<RectTransform>().sizeDelta.x);

		StatsPlayer player = PlayerAPI.current.GetComponent<StatsPlayer>();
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
