using UnityEngine;
using Xunit;

// Items the player gets from the world: drops, bags, the inventory.
public class InventoryTests : EngineTest
{
	[Fact]
	public void ACrateBrokenByThePlayersHitBoxDropsABagWhoseTouchGivesItsGold()
	{
		StartGame();
		GameObject crate = Prefabs.Crate("crate-1", "GOLD", 5);
		crate.transform.position = new Vector3(1.5f, 0.5f, 0f);
		Transform player = PlayerAPI.current.transform;
		GameObject hitBox = new GameObject("HitBox");
		hitBox.transform.parent = player;
		hitBox.transform.localPosition = new Vector3(1f, 0f, 0f);
		hitBox.AddComponent<BoxCollider2D>().isTrigger = true;
		hitBox.AddComponent<TriggerHitBox>();

		Loop.Frames(5);
		GameObject bag = GameObject.Find("PickupBag(Clone)");
		Assert.True(crate == null);
		Assert.Equal(new Vector3(1.5f, 0.5f, 0f), bag.transform.position);
		Loop.Frames(60);
		Assert.Equal(0, InventoryInterface.current.GetItem("GOLD").quantity);
		player.position = new Vector3(1.5f, 1f, 0f);
		Loop.Frames(2);
		Assert.Equal(5, InventoryInterface.current.GetItem("GOLD").quantity);
		Assert.True(bag == null);
	}
}
