/*
 * Tests of the map data and the map screen: the respawn monitor's last scene, per-scene
 * collection, visited and unknown scenes, and the tile layout on MapPage. Scenes change through
 * SceneLoader.current.SetScene followed by two frames. The map page is instantiated afterwards to
 * read its tiles. Marks lists a tile's active children by name.
 */
using System.Linq;
using Menu;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The map: what the player has seen and taken of the scenes, and the map screen.
public class MapTests : EngineTest
{
	[Fact]
	public void TheRespawnZoneRecordsItsSceneAndASceneIsPlunderedOnceItsLootIsCollected()
	{
		StartGame();
		// Starting the game is enough to record the First scene.
		Assert.Equal(Scenes.First, RespawnMonitor.lastScene);

		SceneLoader.current.SetScene(Scenes.Second);
		Loop.Frames(2);
		Assert.False(MapApi.current.IsAllCollected(Scenes.Second));
		// A single CollectItem makes the Second scene count as all collected.
		MapApi.current.CollectItem();
		Assert.True(MapApi.current.IsAllCollected(Scenes.Second));
	}

	[Fact]
	public void TheMapScreenLaysOutTheDiscoveredScenesAndOnlyAVisitedOneOffersFastTravel()
	{
		StartGame();
		SceneLoader.current.SetScene(Scenes.Second);
		Loop.Frames(2);

		GameObject page = (GameObject)Object.Instantiate(Prefabs.MapPage());
		RectTransform content = (RectTransform)page.transform.Find("Scroll/Viewport/Content");
		MapTileController first = content.GetChild(0).GetComponent<MapTileController>();
		MapTileController second = content.GetChild(1).GetComponent<MapTileController>();
		// Tiles sit 100 apart in x from an offset of (10, -10). With two tiles the content is 220
		// by 120.
		Assert.Equal(new Vector3(10f, -10f, 0f), first.transform.localPosition);
		Assert.Equal(new Vector3(110f, -10f, 0f), second.transform.localPosition);
		Assert.Equal(new Vector2(220f, 120f), content.rect.size);
		Assert.Equal("East Respawn", Marks(first));
		Assert.Equal("West Loot Player Respawn", Marks(second));
		// The first tile is faded to alpha 0.2 and does not open the fast travel confirmation. The
		// second tile is opaque and does open it.
		Assert.Equal(0.2f, first.GetComponent<Image>().color.a, 3);
		Assert.Equal(1f, second.GetComponent<Image>().color.a);

		GameObject confirm = page.transform.Find("ConfirmFastTravel").gameObject;
		first.FastTravel();
		Assert.False(confirm.activeSelf);
		second.FastTravel();
		Assert.True(confirm.activeSelf);
	}

	static string Marks(MapTileController tile)
	{
		return string.Join(" ", tile.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
	}

	[Fact]
	public void ASceneOutsideTheMapDataMarksNothingAndItsMapIsTheDefaultOne()
	{
		StartGame();
		// CharBoat is registered as an empty level so that SetScene can load it. It is not in the
		// map data.
		Application.RegisterLevel("CharBoat", () => { });
		SceneLoader.current.SetScene("CharBoat");
		Loop.Frames(2);
		Assert.False(MapApi.current.IsVisited("CharBoat"));

		GameObject page = (GameObject)Object.Instantiate(Prefabs.MapPage());
		RectTransform content = (RectTransform)page.transform.Find("Scroll/Viewport/Content");
		// With no known scene there are no tiles, but the content keeps its 220 by 120 size.
		Assert.Equal(0, content.childCount);
		Assert.Equal(new Vector2(220f, 120f), content.rect.size);
	}
}
