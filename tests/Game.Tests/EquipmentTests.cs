/*
 * Tests give the player gear through inventory stubs or InventoryInterface, equip it through
 * PlayerEquipment slots, and read the outcome from StatsPlayer.currentStats through PlayerStats.
 * Menus are opened through Prefabs launchers and driven by calling pointer handlers directly with
 * one shared event. Upgrades spend seraph shards per level up to a cap; alchemy brews a potion
 * into a belt slot, which the HUD slot drinks use by use until it empties.
 */
using System;
using System.IO;
using System.Linq;
using Equipment;
using Menu;
using Skill;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Equipment and potions: wearing equipment, the equipment screen, upgrades, brewing and drinking.
public class EquipmentTests : EngineTest
{
	/// <summary>
	/// One event without an EventSystem, handed to every pointer handler the tests call directly.
	/// </summary>
	static readonly PointerEventData pointer = new PointerEventData(null);

	/// <summary>
	/// An inventory stub item of quantity 1, worn in the given slot when the game starts.
	/// </summary>
	static InventoryStub.InventoryStubItem Worn(string id, Slot slot)
	{
		return new InventoryStub.InventoryStubItem { id = id, quantity = 1, equipItem = true, equipSlot = slot };
	}

	static Equipment.Stats PlayerStats()
	{
		return PlayerAPI.current.GetComponent<StatsPlayer>().currentStats;
	}

	[Fact]
	public void StartingGearIsWornItsEffectsActAndASwapTakesThemOff()
	{
		// Scenes and stubs are registered before the first scene loads, so the starting gear is
		// worn from the start.
		Scenes.Register();
		Prefabs.InventoryStubs(Worn("MAGE_FEATHER", Slot.TassleA), Worn("FIRE_RUNE", Slot.Rune));
		Application.LoadLevelAdditive(Scenes.First);
		Loop.Frames(3);
		PlayerEquipment equip = PlayerEquipment.current;
		// Ability power (10 + 5) x 1.5 and magic 50 x 2, cut to whole points.
		Assert.Equal(new[] { 12, 22, 100 }, new[] { PlayerStats().attack, PlayerStats().abilityPower, PlayerStats().magic });

		// The emblem takes TassleA from the feather, dropping its multipliers: ability power back
		// to 10 and magic to 50.
		InventoryInterface.current.AddItem("KNIGHT_EMBLEM");
		equip.SetSlot(Slot.TassleA, equip.lastInstanceId);
		ExperienceApi.current.skillPoints = 2;
		ExperienceApi.current.SetSkill("Sharpen", true);
		ExperienceApi.current.SetSkill("Cleave", true);
		Loop.Frame();
		// Attack (10 + 2 + 5) x 1.5 rounds up.
		Assert.Equal(new[] { 26, 10, 50, 2 }, new[] { PlayerStats().attack, PlayerStats().abilityPower, PlayerStats().magic, PlayerStats().defense });
		// Compared to four decimal places to allow float error.
		Assert.Equal(0.05f, PlayerStats().deathCost, 4);
		// Sorted by name, so the check doesn't depend on the order GetAllEffects gives.
		Assert.Equal(new[] { "Burning", "Still Standing" }, equip.GetAllEffects().Select(e => e.displayName).OrderBy(n => n));

		TextWriter error = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try {
			// An unknown prefab gives null and logs its name; no instance is added, leaving the
			// feather, the rune and the emblem.
			Assert.Null(equip.AddInstance("NoSuchPrefab"));
		} finally {
			Console.SetError(error);
		}
		Assert.Contains("NoSuchPrefab", log.ToString());
		Assert.Equal(3, equip.GetAll().Count);
	}

	[Fact]
	public void TheEquipmentScreenListsASlotsItemsShowsOneAndEquipsIt()
	{
		StartGame();
		InventoryInterface.current.AddItem("MAGE_FEATHER");
		InventoryInterface.current.AddItem("KNIGHT_EMBLEM");
		GameObject menu = (GameObject)UnityEngine.Object.Instantiate(Prefabs.EquipmentMenu());
		ModalEquipmentController modal = menu.GetComponentInChildren<ModalEquipmentController>();
		// Lists the items that fit TassleA, in the order they were added.
		modal.PopulateByCategory("TassleA");
		Loop.Frame();
		ModalItem[] items = modal.GetComponentsInChildren<ModalItem>();
		Assert.Equal(new[] { "Mage Feather", "Knight Emblem" }, items.Select(i => i.transform.Find("Title").GetComponent<Text>().text));

		items[0].ShowStats();
		Loop.Frame();
		Assert.Equal(new[] { "Abilty Power 5", "Maniacal: Ability power x1.50, magic x2.00" }, Lines(menu.transform.Find("Modal/Details")));
		items[0].EquipItem();
		Loop.Frame();
		Assert.True(items[0].equipped);
		Assert.Equal(255f, menu.transform.Find("Slots/TassleA/Image").GetComponent<Image>().color.a);
		// With the feather on, ability power (10 + 5) x 1.5 = 22.5 gives 22, and magic 50 x 2
		// gives 100.
		Assert.Equal(new[] { "22", "100" }, new[] { "abilityPower", "magic" }.Select(s => menu.transform.Find("Stats/" + s + "/Value").GetComponent<Text>().text));
		Assert.Equal(new[] { "Maniacal: Ability power x1.50, magic x2.00" }, Lines(menu.transform.Find("Effects")));

		// An item worn in another tassle slot is not offered for this one.
		modal.PopulateByCategory("TassleB");
		Loop.Frame();
		Assert.Equal(new[] { "Knight Emblem" }, modal.GetComponentsInChildren<ModalItem>().Select(i => i.transform.Find("Title").GetComponent<Text>().text));
	}

	// The text lines under a list: a row's title and value, or an effect's line.
	static string[] Lines(Transform list)
	{
		// A child with its own Text is an effect line; any other is a row read as its Title, a
		// space, then its Value.
		return list.Cast<Transform>().Select(t => t.GetComponent<Text>() != null ? t.GetComponent<Text>().text : t.Find("Title").GetComponent<Text>().text + " " + t.Find("Value").GetComponent<Text>().text).ToArray();
	}

	[Fact]
	public void AnUpgradeSpendsShardsAndRaisesTheWornItemsStatsAndEffectsUpToTheCap()
	{
		StartGame();
		InventoryInterface inv = InventoryInterface.current;
		inv.AddItem("KNIGHT_EMBLEM");
		PlayerEquipment.current.SetSlot(Slot.TassleA, PlayerEquipment.current.lastInstanceId);
		inv.AddItem("SERAPH_SHARD", 3);
		Prefabs.MenuLauncher(Prefabs.CraftingMenu()).Open();
		Loop.Frame();
		CraftingMenu menu = CraftingMenu.current;
		GalleryItemCrafting item = menu.GetComponentInChildren<GalleryItemCrafting>();

		// Hovering selects the item; the click buys the first level for one shard: shards 3 to 2,
		// defense 2 to 3, death cost 0.05 to 0.04, foraging experience 1.
		item.OnPointerEnter(pointer);
		item.OnPointerClick(pointer);
		Assert.Equal(2, inv.GetItem("SERAPH_SHARD").quantity);
		Assert.Equal("+1", item.transform.Find("Lv").GetComponent<Text>().text);
		Assert.Equal(3, PlayerStats().defense);
		Assert.Equal(0.04f, PlayerStats().deathCost, 4);
		Assert.Equal(1, ExperienceApi.current.foragingExp);
		// Two shards in hand and two needed for the next level.
		Assert.Equal(new[] { "2", "2" }, new[] { "Total", "Required" }.Select(t => menu.req.transform.Find("seraphShard/Count/" + t).GetComponent<Text>().text));
		Loop.Frame();
		// The stat row, filled a frame later, shows the current 3 and the next level's 4.
		Assert.Equal("3 > <color=\"#00FF00\">4</color>", menu.stats.transform.Find("CraftingStat(Clone)/Value").GetComponent<Text>().text);

		// The next level takes 2 shards, the one after 3: short of them nothing is spent.
		item.OnPointerClick(pointer);
		item.OnPointerClick(pointer);
		// Level 2 takes the last two shards and foraging goes to 1 + 2 = 3; the third click, short
		// of shards, spends nothing.
		Assert.Equal(new[] { 2, 0, 3 }, new[] { PlayerEquipment.current.scarf.tassleSlotA.upgradeLv, inv.GetItem("SERAPH_SHARD").quantity, ExperienceApi.current.foragingExp });
		inv.AddItem("SERAPH_SHARD", 5);
		item.OnPointerClick(pointer);
		item.OnPointerClick(pointer);
		// With 5 more shards, level 3 costs 3 and leaves 2; at the cap the last click spends
		// nothing and shows the notice.
		Assert.Equal(new[] { 3, 2 }, new[] { PlayerEquipment.current.scarf.tassleSlotA.upgradeLv, inv.GetItem("SERAPH_SHARD").quantity });
		Assert.True(menu.capNotice.gameObject.activeSelf);

		menu.Close();
		// Closing the menu puts time back to normal speed and the HUD back on.
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Menu.HudController.current.gameObject.activeSelf);
	}

	[Fact]
	public void AnUpgradeShowsAFractionThatStaysAsAPercentage()
	{
		StartGame();
		Prefabs.MenuLauncher(Prefabs.CraftingMenu()).Open();
		Loop.Frame();
		EquipmentStatsOutput stats = CraftingMenu.current.stats;
		// Equal before and after values show a fraction as a plain percentage: 0.05 as "5%".
		stats.UpdateStats(new Equipment.Stats { critical = 0.05f }, new Equipment.Stats { critical = 0.05f });
		Assert.Equal("5%", stats.transform.Find("CraftingStat(Clone)/Value").GetComponent<Text>().text);
	}

	[Fact]
	public void AStatsSheetRowGivesItsEffectsAsTheSheetListsThem()
	{
		GoogleFu.DbStats sheet = new GameObject("Database").AddComponent<GoogleFu.DbStats>();
		// The effects column keeps its pipe-separated list as one string.
		sheet.AddRowGeneric(new System.Collections.Generic.List<string> { "2", "0.05", "0", "0", "1", "0", "0", "0", "HARDEN|BURNING", "" });
		GoogleFu.DbStatsRow row = sheet.GetRow(GoogleFu.DbStats.rowIds.SPIDER_SILK);
		Assert.Equal("HARDEN|BURNING", row.GetStringData("effects"));
		Assert.Contains("{effects : HARDEN|BURNING}", row.ToString());
	}

	[Fact]
	public void APotionBrewedForABeltSlotHealsOverTimeUntilItsLastUse()
	{
		StartGame();
		InventoryInterface inv = InventoryInterface.current;
		foreach (string item in new string[] { "ROSE_RED", "SERAPHIM_BREW", "SPINVEIL", "GLOWSHROOM" }) {
			inv.AddItem(item);
		}
		inv.AddItem("BLOODTHORN", 3);
		Prefabs.MenuLauncher(Prefabs.AlchemyMenu()).Open();
		AlchemyMenu menu = AlchemyMenu.current;
		Transform list = menu.transform.Find("Buy/List");
		// With these ingredients the menu offers two potions.
		Assert.Equal(2, list.childCount);
		menu.SetSlotIndex(0);
		menu.OpenBuy();
		GalleryItemPotion rose = list.GetChild(0).GetComponent<GalleryItemPotion>();
		rose.OnPointerEnter(pointer);
		Assert.Equal("Heals 25% of max health per use.", menu.descOutput.text);
		// Rose Red gives 2 uses and costs 2 bloodthorn of the 3 held.
		Assert.Equal(new[] { "2", "2", "3" }, new[] { menu.usesOutput.text, Text(menu, "Buy/Requirements/health/Cost"), Text(menu, "Buy/Requirements/health/Total") });

		rose.OnPointerClick(pointer);
		// Brewing spends 2 bloodthorn, 3 to 1, and gives 4 alchemy experience.
		Assert.Equal(1, inv.GetItem("BLOODTHORN").quantity);
		Assert.Equal(4, ExperienceApi.current.alchemyExp);
		menu.OpenBuy();
		// With slot 0 already holding a potion, opening the buy list shows the alert instead of
		// the list.
		Assert.True(menu.transform.Find("Choose/Alert").gameObject.activeSelf);
		Assert.False(menu.buyMenu.activeSelf);
		menu.Close();

		StatsPlayer player = PlayerAPI.current.GetComponent<StatsPlayer>();
		player.health = 50;
		Transform slot = HudController.current.transform.Find("Potions/PotionSlot0");
		slot.GetComponent<PotionSlotClick>().OnPointerClick(pointer);
		// A drink adds one alchemy experience.
		Assert.Equal(5, ExperienceApi.current.alchemyExp);
		Loop.Frames(150);
		// The whole quarter of 100, and a point of regeneration.
		Assert.Equal(76, player.health);
		slot.GetComponent<PotionSlotHoverDetails>().OnPointerEnter(pointer);
		// One use of two is left after the first drink.
		Assert.Equal(new[] { "Rose Red", "1", "2" }, new[] { "Title", "Remaining", "Total" }.Select(t => HudController.current.transform.Find("Potions/Details/" + t).GetComponent<Text>().text));

		slot.GetComponent<PotionSlotClick>().OnPointerClick(pointer);
		// The second drink uses the last, clearing belt slot 0 and the slot's image.
		Assert.Null(PotionApi.current.potionBelt[0]);
		Assert.Equal(0f, slot.Find("Image").GetComponent<Image>().color.a);
	}

	static string Text(Component root, string path)
	{
		return root.transform.Find(path).GetComponent<Text>().text;
	}

	[Fact]
	public void SeraphimBrewDrunkWithNoMagicLeftGivesBackItsWholeShare()
	{
		StartGame();
		StatsPlayer player = PlayerAPI.current.GetComponent<StatsPlayer>();
		player.magic = 0;
		// The potion goes straight into belt slot 0, without brewing.
		PotionApi.current.AddPotion(0, "PotionSeraphimBrew");
		HudController.current.transform.Find("Potions/PotionSlot0").GetComponent<PotionSlotClick>().OnPointerClick(pointer);
		Loop.Frames(150);
		// 40% of 50, and a point of regeneration.
		Assert.Equal(21, player.magic);
	}
}
