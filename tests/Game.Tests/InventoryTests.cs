/*
 * Tests of how items reach and leave the player's inventory: crates and their drop bags, chests
 * and pickups, Lua and FSM inventory calls, inventory stubs, the shop's buy, sell and buyback
 * flow, and the inventory gallery. Each test starts a game or loads a scene, builds what it needs
 * with Prefabs and runs frames with Loop. It then reads InventoryInterface.current, the
 * notification text, sounds, experience or saved prefs. Stub, Tile and Accept are helpers shared
 * by the tests.
 */
using System.Linq;
using DropAPI;
using Equipment;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Menu;
using PixelCrushers.DialogueSystem;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Items the player gets from the world: drops, bags, the inventory.
public class InventoryTests : EngineTest
{
	[Fact]
	public void ACrateBrokenByThePlayersHitBoxDropsABagWhoseTouchGivesItsGold()
	{
		StartGame();
		// The crate has id crate-1 and holds 5 GOLD. It sits at 1.5 right and 0.5 up, within reach
		// of the player's HitBox, which is turned on next.
		GameObject crate = Prefabs.Crate("crate-1", "GOLD", 5);
		crate.transform.position = new Vector3(1.5f, 0.5f, 0f);
		Transform player = PlayerAPI.current.transform;
		player.Find("HitBox").gameObject.SetActive(true);

		Loop.Frames(5);
		GameObject bag = GameObject.Find("PickupBag(Clone)");
		// Unity's overloaded == makes a destroyed object compare equal to null, so this checks
		// that the crate was destroyed.
		Assert.True(crate == null);
		Assert.Equal(new Vector3(1.5f, 0.5f, 0f), bag.transform.position);
		// Sixty frames with the player elsewhere collect nothing. Moving the player onto the bag
		// adds its 5 gold and destroys the bag.
		Loop.Frames(60);
		Assert.Equal(0, InventoryInterface.current.GetItem("GOLD").quantity);
		player.position = new Vector3(1.5f, 1f, 0f);
		Loop.Frames(2);
		Assert.Equal(5, InventoryInterface.current.GetItem("GOLD").quantity);
		Assert.True(bag == null);
	}

	[Fact]
	public void LuaAndFsmsChangeTheStoreAndTheCounterShowsGoldBelowZero()
	{
		StartGame();
		InventoryInterface inv = InventoryInterface.current;
		Text gold = Prefabs.GoldCounter().GetComponent<Text>();
		// Adding 3.9 gives 3 units: IsItem for 3 holds, and after the FSM removes 2 exactly 1 is
		// left.
		Lua.Run("AddItem(\"BLOODTHORN\", 3.9)");
		Assert.True(Lua.Run("return IsItem(\"BLOODTHORN\", 3)").AsBool);
		PlayMakerFSM fsm = new GameObject("Trader").AddComponent<PlayMakerFSM>();
		// HasItem finds 3 and sends TAKE, so Take's RemoveItem runs within the one frame that
		// follows.
		fsm.Fsm.AddState("Check", new HasItem { itemId = "BLOODTHORN", quantity = 3, trueEvent = new FsmEvent("TAKE") }).AddTransition("TAKE", "Take");
		fsm.Fsm.AddState("Take", new RemoveItem { itemId = "BLOODTHORN", quantity = 2 });
		Loop.Frame();
		Assert.Equal(1, inv.GetItem("BLOODTHORN").quantity);
		Assert.Equal("-2 Bloodthorn", Notification.current.GetComponent<Text>().text);
		Assert.Equal("0", gold.text);

		// Gold is 25 - 40 = -15, and the counter shows the negative value. Lower-case gold is a
		// different id: it is not held afterwards and does not change the counter.
		inv.AddItem("GOLD", 25);
		inv.RemoveItem("GOLD", 40);
		inv.AddItem("gold", 100);
		Loop.Frame();
		Assert.Equal("-15", gold.text);
		Assert.False(inv.HasItem("gold"));
	}

	[Fact]
	public void AStubFillsTheStoreAndEachPieceOfEquipmentIsAnEntryOfOne()
	{
		// There is no StartGame here. The stubs are set up first, and the scene is then loaded by
		// hand.
		Scenes.Register();
		// Only DragonCloth gets EquipmentDetails, with its inventoryId set to DRAGON_CLOTH.
		Prefabs.Asset("Inventory/Equipment/DragonCloth").AddComponent<EquipmentDetails>().inventoryId = "DRAGON_CLOTH";
		Prefabs.InventoryStubs(Stub("BLOODTHORN", 4), Stub("GOLD", 100), Stub("DRAGON_CLOTH", 2));
		Application.LoadLevelAdditive(Scenes.First);
		Loop.Frames(3);

		Assert.Equal(4, InventoryInterface.current.GetItem("BLOODTHORN").quantity);
		Assert.Equal(100, InventoryInterface.current.GetItem("GOLD").quantity);
		// A stub of 2 DRAGON_CLOTH yields two EQUIPMENT entries, each of quantity 1 and with
		// different ids. Plain items keep one entry holding their count.
		InventoryItem[] cloth = InventoryInterface.current.GetByCategory("EQUIPMENT").ToArray();
		Assert.Equal(2, cloth.Length);
		Assert.All(cloth, c => Assert.Equal(1, c.quantity));
		Assert.NotEqual(cloth[0].id, cloth[1].id);
	}

	static InventoryStub.InventoryStubItem Stub(string id, int quantity)
	{
		return new InventoryStub.InventoryStubItem { id = id, quantity = quantity };
	}

	[Fact]
	public void TheNotificationDebugShowsTheTypedMessage()
	{
		StartGame();
		GameObject panel = Prefabs.NotificationDebug(Notification.current);
		panel.transform.Find("Message").GetComponent<InputField>().text = "hello";
		// A PointerEventData with a null EventSystem is enough for this click handler.
		panel.GetComponentInChildren<NotificationDebug>().OnPointerClick(new PointerEventData(null));
		Assert.Equal("hello", Notification.current.GetComponent<Text>().text);
	}

	[Fact]
	public void AChestOpenedWithInteractGivesItsContentsOnce()
	{
		StartGame();
		GameObject chest = Prefabs.Chest("chest-1", "RUBY", 2);
		chest.transform.position = PlayerAPI.current.transform.position;
		Loop.Frames(2);
		// Interact runs twice, but the quantity asserted is 2, not 4, so only the first call opens
		// the chest.
		Interact();
		Interact();

		Assert.Equal(2, InventoryInterface.current.GetItem("RUBY").quantity);
		Assert.Equal("+2 Ruby", Notification.current.GetComponent<Text>().text);
		// The chest's other effects are: the pickup and open sounds in that order, 8 foraging
		// experience, a saved flag under the chest's id, and one collected item counted for the
		// First scene.
		Assert.Equal(new[] { "item_pickup", "chest_open" }, MasterAudio.playing.Select(s => s.soundGroupName));
		Assert.Equal(8, Skill.ExperienceApi.current.foragingExp);
		Assert.True(PlayerPrefsExt.GetBool("chest-1"));
		Assert.Equal(1, MapApi.current.GetComponent<MapData>().collected["First"]);
	}

	[Fact]
	public void AnItemTakenWithInteractGoesToTheInventoryOnce()
	{
		StartGame();
		GameObject item = Prefabs.ItemPickup("RUBY");
		item.transform.position = PlayerAPI.current.transform.position;
		Loop.Frames(2);
		Interact();
		Interact();

		Assert.Equal(1, InventoryInterface.current.GetItem("RUBY").quantity);
		// The pickup stays in the scene with its sprite turned off.
		Assert.False(item.GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void ABagGoesAtATouchOnlyOnceItsDelayIsOver()
	{
		StartGame();
		Transform player = PlayerAPI.current.transform;
		GameObject crate = Prefabs.Crate("crate-1", "GOLD", 5);
		crate.transform.position = new Vector3(5f, 0.5f, 0f);
		Loop.Frame();
		// CreateItem drops the bag at the player's position while the crate itself stays 5 units
		// away.
		crate.GetComponent<DropSystem>().CreateItem(player.position);
		Loop.Frames(10);
		GameObject bag = GameObject.Find("PickupBag(Clone)");
		Assert.True(bag != null);
		// Ten frames in, the player stands on the bag, but no gold is taken yet.
		Assert.Equal(0, InventoryInterface.current.GetItem("GOLD").quantity);

		// The player steps away for 60 frames and then comes back. That new touch takes the bag
		// and its 5 gold.
		player.position = new Vector3(-5f, 1f, 0f);
		Loop.Frames(60);
		player.position = bag.transform.position;
		Loop.Frames(2);
		Assert.True(bag == null);
		Assert.Equal(5, InventoryInterface.current.GetItem("GOLD").quantity);
	}

	[Fact]
	public void CratesRollTheirProfileByItsWeights()
	{
		StartGame();
		Prefabs.DropProfiles();
		// 400 crates share the crate profile, and each AddItem call rolls once.
		DropSystem[] drops = Enumerable.Range(0, 400).Select(i => Prefabs.Crate("crate-" + i, "crate").GetComponent<DropSystem>()).ToArray();
		Loop.Frame();
		foreach (DropSystem drop in drops) {
			drop.AddItem();
		}

		int bloodthorn = InventoryInterface.current.GetItem("BLOODTHORN").quantity;
		// The rolls are random, so Bloodthorn is checked against a range. Every other roll gave 5
		// gold; for example, 100 Bloodthorn means 300 × 5 = 1500 gold.
		Assert.InRange(bloodthorn, 60, 140);
		Assert.Equal((400 - bloodthorn) * 5, InventoryInterface.current.GetItem("GOLD").quantity);
	}

	[Fact]
	public void AGeneratorKeepsItsLimitOfBoxesUnderItsItemParent()
	{
		StartGame();
		ItemGenerator generator = Prefabs.BoxGenerator().GetComponent<ItemGenerator>();
		for (int i = 0; i < 4; i++) {
			// Four spawns are asked for, but the count under GeneratedItems stops at 3.
			generator.SpawnItem();
		}
		Loop.Frame();
		Assert.Equal(3, GameObject.Find("GeneratedItems").transform.childCount);
	}

	[Fact]
	public void TheShopBuysSellsAndBuysBackThroughTheQuantityModal()
	{
		StartGame();
		InventoryInterface inv = InventoryInterface.current;
		inv.AddItem("GOLD", 250);
		ShopInventory merchant = Prefabs.Merchant("merchant-1", new ShopItem { itemId = "RUBY", quantity = 3 }, new ShopItem { itemId = "BLOODTHORN", infinite = true }).GetComponent<ShopInventory>();
		merchant.Open();
		Loop.Frame();
		ShopMenu menu = Object.FindObjectOfType<ShopMenu>();
		QuantityModal modal = menu.transform.Find("QuantityModal").GetComponent<QuantityModal>();
		// Opening the shop sets timeScale to 0. Closing it later sets it back to 1.
		Assert.Equal(0f, Time.timeScale);

		GalleryItemShop ruby = Tile(menu, "Buy");
		ruby.OnPointerEnter(null);
		Assert.Equal("Ruby", menu.transform.Find("Details/Title").GetComponent<Text>().text);
		Assert.Equal("100", menu.transform.Find("Details/Cost/Value").GetComponent<Text>().text);
		ruby.OnPointerClick(null);
		// A ruby costs 100, so 250 gold buys two. The slider is set to 99 but the purchase comes
		// to 2, leaving 50 gold and 1 ruby in stock. dialogueExp reads 200, the same as the gold
		// spent.
		Accept(modal, 99f);
		Assert.Equal(50, inv.GetItem("GOLD").quantity);
		Assert.Equal(2, inv.GetItem("RUBY").quantity);
		Assert.Equal("x1", ruby.transform.Find("Count").GetComponent<Text>().text);
		Assert.Equal(200, Skill.ExperienceApi.current.dialogueExp);

		menu.PopulateSell();
		Loop.Frame();
		Tile(menu, "Sell").OnPointerClick(null);
		// Selling one ruby takes gold from 50 to 100. Buying it back costs 100 and takes gold from
		// 100 to 0. Rubies go from 2 to 1 and back to 2.
		Accept(modal, 1f);
		Assert.Equal(100, inv.GetItem("GOLD").quantity);
		menu.PopulateBuyback();
		Loop.Frame();
		Tile(menu, "Buyback").OnPointerClick(null);
		Accept(modal, 1f);
		Assert.Equal(0, inv.GetItem("GOLD").quantity);
		Assert.Equal(2, inv.GetItem("RUBY").quantity);

		menu.PopulateBuy();
		Loop.Frame();
		// With 0 gold, clicking the ruby tile does not open the modal.
		Tile(menu, "Buy").OnPointerClick(null);
		Assert.False(modal.gameObject.activeSelf);
		menu.Close();
		Assert.Equal(1f, Time.timeScale);
		// The stock is saved under the merchant's id followed by items. Each entry is
		// pipe-separated and ends in a slash.
		Assert.Equal("RUBY|1|0/BLOODTHORN|1|0/", PlayerPrefs.GetString("merchant-1items"));
	}

	[Fact]
	public void AShopLoadedAgainKeepsItsStockAsItWasLeft()
	{
		StartGame();
		InventoryInterface.current.AddItem("GOLD", 300);
		Prefabs.Merchant("merchant-1", new ShopItem { itemId = "RUBY", quantity = 3 }).GetComponent<ShopInventory>().Open();
		ShopMenu menu = Object.FindObjectOfType<ShopMenu>();
		Tile(menu, "Buy").OnPointerClick(null);
		// All 3 rubies are bought for 300 gold, which empties the stock.
		Accept(menu.transform.Find("QuantityModal").GetComponent<QuantityModal>(), 3f);
		menu.Close();

		// In a new session, the merchant is built with the same id and a stock of 3, yet offers
		// nothing. The saved stock takes the place of the stock given to Prefabs.Merchant.
		NewSession();
		StartGame();
		Prefabs.Merchant("merchant-1", new ShopItem { itemId = "RUBY", quantity = 3 }).GetComponent<ShopInventory>().Open();
		Assert.Equal(0, Object.FindObjectOfType<ShopMenu>().transform.Find("Buy/List").childCount);
	}

	[Fact]
	public void AFreeItemOffersItsWholeStockToBuy()
	{
		StartGame();
		// No gold is added, yet the slider accepts 2, the whole stock.
		Prefabs.Merchant("merchant-1", new ShopItem { itemId = "SERAPHIM_VIAL", quantity = 2 }).GetComponent<ShopInventory>().Open();
		ShopMenu menu = Object.FindObjectOfType<ShopMenu>();
		Tile(menu, "Buy").OnPointerClick(null);
		Accept(menu.transform.Find("QuantityModal").GetComponent<QuantityModal>(), 2f);
		Assert.Equal(2, InventoryInterface.current.GetItem("SERAPHIM_VIAL").quantity);
	}

	// The first tile of a gallery.
	static GalleryItemShop Tile(ShopMenu menu, string gallery)
	{
		// The galleries are children named Buy, Sell and Buyback, each with a List. The first
		// child of that List is returned.
		return menu.transform.Find(gallery + "/List").GetChild(0).GetComponent<GalleryItemShop>();
	}

	// The player drags the modal's slider to a value and accepts.
	static void Accept(QuantityModal modal, float quantity)
	{
		// The modal must already be open. The slider value is the count asked for, and the shop
		// test shows it is limited by the gold on hand.
		Assert.True(modal.gameObject.activeSelf);
		modal.transform.Find("Slider").GetComponent<Slider>().value = quantity;
		modal.Accept();
	}

	[Fact]
	public void TheGalleryLeavesGoldOutAndItsFiltersWrapRound()
	{
		StartGame();
		// Five items go in, including GOLD. The gallery shows four tiles because gold is left out.
		foreach (string item in new string[] { "BLOODTHORN", "RUBY", "SERAPHIM_VIAL", "LEGENDARY_CHEESE", "GOLD" }) {
			InventoryInterface.current.AddItem(item);
		}
		GameObject menu = (GameObject)Object.Instantiate(Prefabs.InventoryMenu());
		Loop.Frame();
		Transform gallery = menu.transform.Find("Gallery");
		InventoryFilterManager filters = menu.GetComponentInChildren<InventoryFilterManager>();
		Text title = menu.transform.Find("FilterTitle").GetComponent<Text>();
		Assert.Equal(4, gallery.childCount);
		Assert.Equal("Bloodthorn", menu.transform.Find("Title").GetComponent<Text>().text);

		// Two NextFilter calls from All reach INGREDIENTS. Three PrevFilter calls from there wrap
		// round to MISC.
		filters.NextFilter();
		filters.NextFilter();
		Assert.Equal("INGREDIENTS", title.text);
		Assert.Equal(1f, menu.GetComponentInChildren<Scrollbar>().value);
		filters.PrevFilter();
		filters.PrevFilter();
		filters.PrevFilter();
		Assert.Equal("MISC", title.text);
		Assert.Equal(new[] { "Legendary Cheese" }, gallery.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<GalleryItem>().displayName));
		// ResetFilter goes back to All: every tile is active and the All button is marked active.
		menu.GetComponent<GalleryController>().ResetFilter();
		Assert.Equal("All", title.text);
		Assert.True(gallery.Cast<Transform>().All(t => t.gameObject.activeSelf));
		Assert.True(menu.transform.Find("Filters/All").GetComponent<ActiveClick>().isActive);
	}
}
