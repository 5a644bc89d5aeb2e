using Rewired;
using UnityEngine;
using Xunit;

// Objects of the game's world as a level holds them, run by the frame loop.
public class WorldTests : EngineTest
{
	static Sprite Art(float width, float height)
	{
		return UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, width * 100f, height * 100f), new Vector2(0.5f, 0.5f), 100f);
	}

	[Fact]
	public void AVerticalTilerAddsANeighbourWhenTheViewComesNearTheTilesEdge()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 5f;
		GameObject background = new GameObject("Background");
		background.SetActive(false);
		GameObject tile = new GameObject("Tile");
		tile.AddComponent<SpriteRenderer>().sprite = Art(20f, 20f);
		tile.transform.parent = background.transform;
		Tiler tiler = background.AddComponent<Tiler>();
		tiler.repeatX = false;
		tiler.repeatY = true;
		background.SetActive(true);

		// The tile spans y -10..10; the view is 10 high and its edges come within 2 of the tile's
		// at y 3 and -3.
		Loop.Frame();
		Assert.Equal(1, background.transform.childCount);
		camera.transform.position = new Vector3(0f, 3.5f, -10f);
		Loop.Frame();
		Assert.Equal(2, background.transform.childCount);
		Assert.Equal(20f, background.transform.GetChild(1).position.y);
		camera.transform.position = new Vector3(0f, -3.5f, -10f);
		Loop.Frame();
		Assert.Equal(3, background.transform.childCount);
		Assert.Equal(-20f, background.transform.GetChild(2).position.y);
	}

	[Fact]
	public void ARepeatedTileFillsItsGridUnderAnOffsetParent()
	{
		GameObject background = new GameObject("Background");
		background.transform.position = new Vector3(100f, 50f, 0f);
		GameObject tile = new GameObject("Tile");
		tile.AddComponent<SpriteRenderer>().sprite = Art(2f, 2f);
		tile.transform.parent = background.transform;
		tile.transform.localPosition = Vector3.zero;
		background.AddComponent<RepeatTile>();

		Assert.Equal(9, background.transform.childCount);
		Assert.Equal(new Vector3(102f, 50f, 0f), background.transform.GetChild(1).position);
		Assert.Equal(new Vector3(104f, 46f, 0f), background.transform.GetChild(8).position);
	}

	[Fact]
	public void AThrownGrenadeExplodesWhereItLandsAndRemovesItsThrowOrigin()
	{
		GameObject level = new GameObject("Level");
		GameObject thrower = new GameObject("Thrower");
		thrower.transform.parent = level.transform;
		GameObject hand = new GameObject("Hand");
		hand.transform.parent = thrower.transform;
		BombThrow throwing = hand.AddComponent<BombThrow>();
		throwing.bombPrefab = GrenadePrefab();
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(2f, 0f, 0f);
		target.AddComponent<SpriteRenderer>().sprite = Art(1f, 1f);

		throwing.Throw(target.transform);
		GameObject origin = GameObject.Find("Origin(Clone)");
		Loop.Frames(100);
		Assert.True(origin == null);
		Assert.Null(GameObject.Find("Grenade(Clone)"));
		Transform explosion = level.transform.Find("Explosion");
		Assert.True(explosion.gameObject.activeSelf);
		Assert.Equal(2f, explosion.position.x, 3);
	}

	// A grenade as its prefab is laid out: a body to spin, an explosion waiting inactive, and the
	// empty prefab it is lobbed from; a throw of 2 units takes 1 s, the fuse half a second more.
	static GameObject GrenadePrefab()
	{
		GameObject grenade = Prefabs.Asset("Grenade");
		grenade.AddComponent<Rigidbody2D>();
		GameObject body = new GameObject("Body");
		body.AddComponent<SpriteRenderer>().sprite = Art(0.5f, 0.5f);
		body.transform.parent = grenade.transform;
		GameObject explosion = new GameObject("Explosion");
		explosion.SetActive(false);
		explosion.transform.parent = grenade.transform;
		Grenade script = grenade.AddComponent<Grenade>();
		Prefabs.Set(script, "emptyPrefab", Prefabs.Asset("Origin"));
		Prefabs.Set(script, "throwTimeFactor", 0.5f);
		Prefabs.Set(script, "fuseTime", 0.5f);
		return grenade;
	}

	[Fact]
	public void APickedPlantStaysPickedWhenTheGameIsLoadedAgain()
	{
		StartGame();
		PickAt(Prefabs.PickupPlant("BLOODTHORN", "plant-1"));
		Assert.True(InventoryInterface.current.IsItem("BLOODTHORN"));

		Loop.Reset();
		StartGame();
		GameObject plant = Prefabs.PickupPlant("BLOODTHORN", "plant-1");
		PickAt(plant);
		Assert.False(InventoryInterface.current.HasItem("BLOODTHORN"));
		Assert.True(plant.transform.Find("InteractKey").GetComponent<Animator>().GetBool("hide"));
	}

	// The player stands at the plant and presses Interact.
	static void PickAt(GameObject plant)
	{
		plant.transform.position = PlayerAPI.current.transform.position;
		Loop.Frames(2);
		ReInput.players.GetPlayer(0).SetButton("Interact", true);
		Loop.Frame();
		ReInput.players.GetPlayer(0).SetButton("Interact", false);
	}
}
