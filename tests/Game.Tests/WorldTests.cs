using System.Collections.Generic;
using Rewired;
using UnityEngine;
using Xunit;

// Objects of the game's world as a level holds them, run by the frame loop.
public class WorldTests : EngineTest
{
	[Fact]
	public void AVerticalTilerAddsANeighbourWhenTheViewComesNearTheTilesEdge()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 5f;
		GameObject background = Prefabs.Background(20f, 20f, false, true);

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
		GameObject background = Prefabs.TiledWall(new Vector3(100f, 50f, 0f), 2f);

		Assert.Equal(9, background.transform.childCount);
		Assert.Equal(new Vector3(102f, 50f, 0f), background.transform.GetChild(1).position);
		Assert.Equal(new Vector3(104f, 46f, 0f), background.transform.GetChild(8).position);
	}

	// The bomb thrower on the second scene's landing throws a grenade at the player come up to it:
	// lobbed from its origin, it comes down by the player and explodes, both gone, and the
	// explosion hurts the player once and goes when its clip ends.
	[Fact]
	public void TheBombThrowersGrenadeExplodesByThePlayerAndHurtsItOnce()
	{
		StartGame();
		SceneLoader.current.SetScene(Scenes.Second);
		Loop.Frames(2);
		Transform player = PlayerAPI.current.transform;
		player.position = new Vector3(11f, 3f, 0f);
		StatsPlayer stats = player.GetComponent<StatsPlayer>();
		Loop.Frames(10);
		Assert.NotNull(GameObject.Find("Grenade(Clone)"));
		GameObject explosion = null;
		for (int frame = 0; frame < 120 && explosion == null; frame++) {
			Loop.Frame();
			explosion = GameObject.Find("Explosion");
		}
		Assert.InRange(player.position.x - explosion.transform.position.x, -1.1f, 0.5f);
		Assert.Null(GameObject.Find("EmptyGameObject(Clone)"));
		Assert.Null(GameObject.Find("Grenade(Clone)"));
		Loop.Frames(40);
		// 15 once, and a point of regeneration.
		Assert.Equal(86, stats.health);
		Assert.True(explosion == null);
	}

	[Fact]
	public void APickedPlantStaysPickedWhenTheGameIsLoadedAgain()
	{
		StartGame();
		PickAt(Prefabs.PickupPlant("BLOODTHORN", "plant-1"));
		Assert.True(InventoryInterface.current.IsItem("BLOODTHORN"));

		NewSession();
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

	// A plain solid body 1 square on a layer, held up from falling.
	static GameObject Body(int layer, Vector3 position)
	{
		GameObject body = new GameObject("Body");
		body.layer = layer;
		body.transform.position = position;
		body.AddComponent<Rigidbody2D>().gravityScale = 0f;
		body.AddComponent<BoxCollider2D>();
		return body;
	}

	// The objects whose solid colliders its object touches (once a collider), by the collision
	// messages it is sent.
	class Contacts : MonoBehaviour
	{
		public List<GameObject> touching = new List<GameObject>();

		void OnCollisionEnter2D(Collision2D other)
		{
			touching.Add(other.gameObject);
		}

		void OnCollisionExit2D(Collision2D other)
		{
			touching.Remove(other.gameObject);
		}
	}

	[Fact]
	public void ASwitchOpensItsDoorThenClosesItAndShowsOn()
	{
		StartGame();
		GameObject door = Prefabs.Door(3f);
		GameObject lever = Prefabs.Switch(0f, door, false);
		Loop.Frames(2);
		// The companion at the player's side leaves the switch; the player stays.
		Companion.CompanionManager.current.npc.transform.position = new Vector3(-5f, 0f, 0f);
		Loop.Frames(2);
		Assert.False(lever.transform.Find("InteractKey").GetComponent<Animator>().GetBool("hide"));

		Interact();
		Loop.Frames(2);
		Assert.False(door.GetComponent<SpriteRenderer>().enabled);
		Assert.False(door.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal("Open", door.GetComponent<PlayMakerFSM>().Fsm.ActiveStateName);
		Assert.True(lever.GetComponent<Animator>().GetBool("on"));
		Interact();
		Loop.Frames(2);
		Assert.True(door.GetComponent<SpriteRenderer>().enabled);
		Assert.True(door.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal("Closed", door.GetComponent<PlayMakerFSM>().Fsm.ActiveStateName);
		Assert.False(lever.GetComponent<Animator>().GetBool("on"));
	}

	[Fact]
	public void ASingleUseSwitchShowsOnAndWorksOnce()
	{
		StartGame();
		GameObject door = Prefabs.Door(3f);
		GameObject lever = Prefabs.Switch(0f, door, true);
		Loop.Frames(2);
		Interact();
		Loop.Frames(3);
		Assert.True(lever.GetComponent<Animator>().GetBool("on"));
		Assert.True(lever.transform.Find("InteractKey").GetComponent<Animator>().GetBool("hide"));
		Interact();
		Assert.Equal("Open", door.GetComponent<PlayMakerFSM>().Fsm.ActiveStateName);
		Assert.False(door.GetComponent<BoxCollider2D>().enabled);
	}

	// Bodies of the characters' layers press the plate; a trigger or a body of another layer
	// does not. The open door lets the way through.
	[Fact]
	public void APressurePlateHoldsItsDoorOpenUntilTheLastBodyLeavesIt()
	{
		Prefabs.Layers();
		PlayMakerFSM door = Prefabs.Door(5f).GetComponent<PlayMakerFSM>();
		GameObject plate = Prefabs.PressurePlate(0f, door);
		Body(0, new Vector3(0f, 0.5f, 0f));
		Body(Prefabs.CharacterA, new Vector3(0f, 0.5f, 0f)).GetComponent<BoxCollider2D>().isTrigger = true;
		Loop.Frames(3);
		Assert.Equal("Closed", door.Fsm.ActiveStateName);

		GameObject player = Body(Prefabs.CharacterA, new Vector3(0f, 0.5f, 0f));
		GameObject enemy = Body(Prefabs.CharacterB, new Vector3(0.5f, 0.5f, 0f));
		Loop.Frames(3);
		Assert.Equal("Open", door.Fsm.ActiveStateName);
		Assert.False(door.GetComponent<BoxCollider2D>().enabled);
		Assert.True(plate.GetComponent<Animator>().GetBool("on"));
		player.transform.position = new Vector3(5f, 5f, 0f);
		Loop.Frames(3);
		Assert.Equal("Open", door.Fsm.ActiveStateName);
		enemy.transform.position = new Vector3(-5f, 5f, 0f);
		Loop.Frames(3);
		Assert.Equal("Closed", door.Fsm.ActiveStateName);
		Assert.True(door.GetComponent<BoxCollider2D>().enabled);
		Assert.False(plate.GetComponent<Animator>().GetBool("on"));
	}

	// The player casts a fireball past the torch, and another with its magic filled again; the
	// friend is the companion.
	[Fact]
	public void FireLightsATorchAFriendsTouchPutsItOutAndTheTorchKeepsItsState()
	{
		StartGame();
		Vector3 wall = new Vector3(4f, 1.25f, 0f);
		GameObject torch = Prefabs.Torch("torch-1");
		torch.transform.position = wall;
		Light light = torch.GetComponentInChildren<Light>();
		Assert.False(light.enabled);
		for (int cast = 0; cast < 2; cast++) {
			PlayerAPI.current.GetComponent<StatsPlayer>().magic = 50;
			ReInput.players.GetPlayer(0).SetButton("Special", true);
			Loop.Frames(3);
			ReInput.players.GetPlayer(0).SetButton("Special", false);
			Loop.Frames(30);
			Assert.True(light.enabled);
			Assert.True(torch.GetComponent<Animator>().GetBool("Enabled"));
		}
		Assert.Single(MasterAudio.playing, sound => sound.soundGroupName == "torch_on");

		Object.Destroy(torch);
		Loop.Frame();
		torch = Prefabs.Torch("torch-1");
		torch.transform.position = wall;
		Loop.Frames(2);
		Assert.True(torch.GetComponentInChildren<Light>().enabled);
		Companion.CompanionManager.current.npc.transform.position = new Vector3(4f, 0f, 0f);
		Loop.Frames(2);
		Assert.False(torch.GetComponentInChildren<Light>().enabled);
		Assert.Single(MasterAudio.playing, sound => sound.soundGroupName == "torch_off");
		Assert.False(PlayerPrefsExt.GetBool("torch-1"));
	}

	// A body already in the water as the level wakes makes no splash; of the player, only the box
	// splashes, not the circle at its feet.
	[Fact]
	public void ABodyComingIntoTheWaterSplashesWhereItCameInAndAgainWhereItLeaves()
	{
		StartGame();
		GameObject water = Prefabs.Water(new Vector3(8f, 1f, 0f), 10f, 2f);
		Prefabs.FloatingCrate(new Vector3(10f, 1.5f, 0f), 2f);
		Transform splash = water.transform.Find("Splash");
		Loop.Frames(40);
		Assert.Equal(0, splash.childCount);
		Assert.Empty(MasterAudio.playing);

		Transform player = PlayerAPI.current.transform;
		player.position = new Vector3(6f, 4f, 0f);
		Loop.Frames(20);
		Assert.True(WaterSplash.inWater);
		Assert.Equal(new Vector3(6f, 2f, 0f), splash.position);
		Assert.InRange(splash.childCount, 5, 14);
		Assert.Equal(new Color(0.3f, 0.5f, 0.9f, 0.6f), splash.GetChild(0).GetComponent<SpriteRenderer>().color);
		Assert.Contains(MasterAudio.playing, sound => sound.soundGroupName == "water_splash_in");
		Assert.Contains(MasterAudio.playing, sound => sound.soundGroupName == "water_movement" && !sound.paused);

		player.position = new Vector3(0f, 1f, 0f);
		Loop.Frames(2);
		Assert.False(WaterSplash.inWater);
		Assert.Equal(new Vector3(3f, 2f, 0f), splash.position);
		Assert.Contains(MasterAudio.playing, sound => sound.soundGroupName == "water_splash_out");
		Assert.Contains(MasterAudio.playing, sound => sound.soundGroupName == "water_movement" && sound.paused);
		Loop.Frames(70);
		Assert.Equal(0, splash.childCount);
	}

	[Fact]
	public void AFloatingCrateDroppedInTheWaterComesToRestAtItsWaterLevel()
	{
		Prefabs.Water(new Vector3(0f, 1f, 0f), 10f, 2f);
		GameObject crate = Prefabs.FloatingCrate(new Vector3(0f, 4f, 0f), 2f);
		Loop.Frames(300);
		Assert.Equal(2f, crate.transform.position.y, 1);
		Assert.Equal(0f, crate.GetComponent<Rigidbody2D>().velocity.y, 1);
	}

	[Fact]
	public void AFloatingLogHangsOnItsSpringWhereItMetTheWaterHeldOnItsAxis()
	{
		Prefabs.Water(new Vector3(0f, 1f, 0f), 10f, 2f);
		GameObject log = Prefabs.FloatingLog(new Vector3(0f, 4f, 0f));
		log.GetComponent<Rigidbody2D>().velocity = new Vector2(1f, 0f);
		Loop.Frames(180);
		SpringJoint2D spring = log.GetComponent<SpringJoint2D>();
		Assert.True(spring.enabled);
		Assert.True(log.GetComponent<AxisLock>().enabled);
		Assert.InRange(spring.connectedAnchor.y, 2f, 2.2f);
		Assert.Equal(spring.connectedAnchor.x, log.transform.position.x);
		Assert.InRange(log.transform.position.y, spring.connectedAnchor.y - 0.1f, spring.connectedAnchor.y);
		Loop.Frames(120);
		Assert.Equal(spring.connectedAnchor.x, log.transform.position.x);
		Assert.InRange(log.transform.position.y, spring.connectedAnchor.y - 0.1f, spring.connectedAnchor.y);
	}

	[Fact]
	public void ABoulderFallingOnThePlayerHurtsThemOnceAndRestsHarmlessOnTheGround()
	{
		StartGame();
		GameObject boulder = Prefabs.Boulder(new Vector3(0f, 6f, 0f));
		Loop.Frames(2);
		Assert.False(boulder.GetComponent<Rigidbody2D>().isKinematic);
		Assert.True(boulder.transform.Find("DamageBox").gameObject.activeSelf);
		Loop.Frames(120);
		Assert.InRange(PlayerAPI.current.GetComponent<StatsPlayer>().health, 80, 85);
		Assert.True(boulder.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(boulder.transform.Find("DamageBox").gameObject.activeSelf);
		Assert.Equal(1f, boulder.transform.position.y, 1);
	}

	// The older player under _Shared takes hold of the boulder beside it and walks: the boulder
	// comes along on its joint till Interact lets go, and again till the player is off the ground.
	[Fact]
	public void ThePlayerDragsABoulderHeldWithInteractTillInteractOrLeavingTheGroundLetsGo()
	{
		Transform player = StartLegacyGame(10f);
		player.position = new Vector3(1.5f, 1f, 0f);
		Transform boulder = Prefabs.Boulder(new Vector3(0f, 1f, 0f)).transform;
		Loop.Frames(2);
		Interact();
		ReInput.players.GetPlayer(0).SetAxis("Horizontal", 1f);
		Loop.Frames(60);
		Assert.InRange(boulder.position.x, 0.9f, 1.1f);
		Assert.Equal(1.5f, player.position.x - boulder.position.x, 2);
		Interact();
		float x = boulder.position.x;
		Loop.Frames(30);
		Assert.Equal(x, boulder.position.x);
		Assert.True(boulder.GetComponent<Rigidbody2D>().isKinematic);
		Interact();
		Loop.Frames(240);
		Assert.False(player.GetComponent<PlatformerCharacter2D>().grounded);
		Assert.False(boulder.GetComponent<DistanceJoint2D>().enabled);
		Assert.True(player.GetComponent<Platformer2DUserControl>().enabled);
		Assert.InRange(boulder.position.x, 3.5f, 4f);
	}

	// Build is the editor's button.
	[Fact]
	public void AChainIsLaidFromItsAnchorDownToItsWeightAndALampHangsFromItsHook()
	{
		GameObject chain = Prefabs.Chain(new Vector3(0f, 5f, 0f), 2.5f);
		chain.GetComponent<ChainManager>().Build();
		Transform links = chain.transform.Find("Links");
		Assert.Equal(3, links.childCount);
		Assert.Equal(2.2f, links.GetChild(2).position.y, 3);
		Assert.Equal(1.8f, chain.transform.Find("Weight").position.y, 3);
		Assert.Same(links.GetChild(0).GetComponent<Rigidbody2D>(), chain.transform.Find("Anchor").GetComponent<HingeJoint2D>().connectedBody);
		HingeJoint2D last = links.GetChild(2).GetComponent<HingeJoint2D>();
		Assert.Same(chain.transform.Find("Weight").GetComponent<Rigidbody2D>(), last.connectedBody);
		Assert.Equal(new Vector2(0f, -0.45f), last.anchor);
		Assert.Equal(new Vector2(0f, 0.45f), last.connectedAnchor);
		Assert.False(chain.transform.Find("Link").gameObject.activeSelf);

		GameObject lamp = Prefabs.HangingLamp(new Vector3(3f, 5f, 0f), 2f);
		Loop.Frame();
		Assert.Equal(new Vector2(3f, 5f), lamp.GetComponentInChildren<DistanceJoint2D>().connectedAnchor);
	}

	// Once built, the chain hangs on its hinges: the links 0.05 higher than Build laid them, the
	// first one's head on the anchor's point and each foot on the next head, the weight 0.45 lower,
	// its head (where Build puts its anchor) on the last foot; pushed, the weight swings out and back.
	[Fact]
	public void ABuiltChainHangsOnItsHingesAndSwingsWhenItsWeightIsPushed()
	{
		GameObject chain = Prefabs.Chain(new Vector3(0f, 5f, 0f), 2.5f);
		chain.GetComponent<ChainManager>().Build();
		Transform weight = chain.transform.Find("Weight");
		Loop.Frames(60);
		Assert.Equal(4.05f, chain.transform.Find("Links").GetChild(0).position.y, 2);
		Assert.Equal(2.25f, chain.transform.Find("Links").GetChild(2).position.y, 2);
		Assert.Equal(1.35f, weight.position.y, 2);
		Assert.Equal(0f, weight.position.x, 3);
		weight.GetComponent<Rigidbody2D>().velocity = new Vector2(3f, 0f);
		Loop.Frames(30);
		Assert.InRange(weight.position.x, 0.7f, 1f);
		Loop.Frames(80);
		Assert.InRange(weight.position.x, -0.6f, -0.2f);
	}

	// The player stands on the lift's platform all the way up.
	[Fact]
	public void ALiftCarriesThePlayerStandingInIt()
	{
		StartGame();
		Transform lift = Prefabs.Lift(0f, 2f).transform;
		Loop.Frames(240);
		Assert.Equal(8f, lift.position.y, 1);
		Assert.Equal(lift.position.y + 1f, PlayerAPI.current.transform.position.y, 2);
	}

	[Fact]
	public void ALaunchPadThrowsThePlayerOnceEachTimeTheyStepOnIt()
	{
		StartGame();
		Prefabs.LaunchPad(0f, new Vector2(4f, 600f), true);
		Rigidbody2D player = PlayerAPI.current.GetComponent<Rigidbody2D>();
		Loop.Frames(2);
		Interact();
		Interact();
		Assert.InRange(player.velocity.y, 9f, 11.5f);
		Loop.Frames(90);
		Assert.Equal(1f, player.transform.position.y, 1);
		Interact();
		Assert.InRange(player.velocity.y, 9f, 11.5f);
	}

	// IgnoreCollision (on enemies): another of the sides' layers, not the player. The fence's
	// targets: enemies only. PassThrough: the player's side, not the player.
	[Fact]
	public void EachCollisionFilterLetsThroughOnlyWhatItsRuleNames()
	{
		StartGame();
		GameObject player = PlayerAPI.current.gameObject;
		GameObject enemy = Prefabs.Enemy("Wolf", new Vector3(0.5f, 1f, 0f));
		GameObject other = Prefabs.Enemy("Wolf", new Vector3(1f, 1f, 0f));
		Contacts contacts = enemy.AddComponent<Contacts>();
		Loop.Frames(3);
		Assert.DoesNotContain(other, contacts.touching);
		Assert.Contains(player, contacts.touching);

		Prefabs.EnemyFence(-5f);
		GameObject foe = Body(Prefabs.CharacterB, new Vector3(-3f, 1.5f, 0f));
		GameObject friend = Body(Prefabs.CharacterA, new Vector3(-3f, 4.5f, 0f));
		friend.transform.position = new Vector3(-3f, 1.5f, 0f);
		foe.GetComponent<Rigidbody2D>().velocity = friend.GetComponent<Rigidbody2D>().velocity = new Vector2(-3f, 0f);
		Loop.Frames(60);
		Assert.True(foe.transform.position.x < -5.5f);
		Assert.Equal(-4f, friend.transform.position.x, 1);

		Prefabs.PassThrough(player);
		GameObject ally = Body(Prefabs.CharacterA, player.transform.position);
		GameObject stranger = Body(Prefabs.CharacterB, player.transform.position);
		Contacts allyContacts = ally.AddComponent<Contacts>();
		Contacts strangerContacts = stranger.AddComponent<Contacts>();
		Loop.Frames(3);
		Assert.DoesNotContain(player, allyContacts.touching);
		Assert.Contains(player, strangerContacts.touching);
	}

	// Blood lasts until it touches something solid; water dries up after its lifetime.
	[Fact]
	public void ParticlesComeAllAtOnceOrOneAfterAnotherOverTheirTimeAndGoAsTheirKindDoes()
	{
		Prefabs.Ground(20f);
		GameObject spurt = Prefabs.BloodSpurt(new Vector3(0f, 3f, 0f));
		Assert.InRange(spurt.transform.childCount, 5, 14);
		Loop.Frame();
		foreach (Transform drop in spurt.transform) {
			Vector2 velocity = drop.GetComponent<Rigidbody2D>().velocity;
			Assert.InRange(velocity.x, -3f, 3f);
			Assert.InRange(velocity.y, 0.5f, 4f);
			Assert.NotNull(drop.GetComponent<SpriteRenderer>().sprite);
		}
		Loop.Frames(120);
		Assert.Equal(0, spurt.transform.childCount);

		GameObject fountain = Prefabs.Fountain(new Vector3(0f, 10f, 0f));
		Loop.Frames(150);
		Assert.InRange(fountain.transform.childCount, 5, 14);
		Loop.Frames(240);
		Assert.Equal(0, fountain.transform.childCount);

		// Raised to 20 a second, a spring keeps 20 drops of a second's life in the air.
		fountain.SetActive(false);
		Prefabs.Set(Prefabs.Set(fountain.GetComponent<ParticleSystem2d>(), "particleMin", 20), "particleMax", 21);
		GameObject faster = (GameObject)Object.Instantiate(fountain);
		faster.SetActive(true);
		Loop.Frames(120);
		Assert.Equal(20, faster.transform.childCount);
	}

	[Fact]
	public void ABrokenCratesPiecesFlyFromTheBlowAndFadeAway()
	{
		StartGame();
		GameObject crate = Prefabs.Crate("crate-1", "GOLD", 1);
		crate.transform.position = new Vector3(3f, 0.5f, 0f);
		Prefabs.Debris(crate);
		Transform debris = crate.transform.Find("Particles");
		crate.GetComponent<DestructibleObject>().ReceiveDamage(1, Vector2.zero, null, false);
		Loop.Frames(2);
		Assert.True(crate == null);
		Assert.Null(debris.parent);
		foreach (Transform piece in debris) {
			Assert.True(piece.GetComponent<Rigidbody2D>().velocity.x <= 0f);
			Assert.True(piece.GetComponent<Rigidbody2D>().velocity.y > 0f);
		}
		Loop.Frames(150);
		Assert.InRange(debris.GetChild(0).GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f);
		Loop.Frames(100);
		Assert.True(debris == null);
	}

	// An enemy comes near, then the player walks up to the bird from the west; once it is off,
	// another of the player's side comes from the east.
	[Fact]
	public void ABirdFliesOffFromTheFirstOfThePlayersSideToComeNearAndGoesInABurstOfFeathers()
	{
		StartGame();
		GameObject bird = Prefabs.Bird(new Vector3(5f, 2f, 0f));
		Body(Prefabs.CharacterB, new Vector3(6f, 2f, 0f));
		Loop.Frames(30);
		Assert.Equal(new Vector3(5f, 2f, 0f), bird.transform.position);

		ReInput.players.GetPlayer(0).SetAxis("Horizontal", 1f);
		for (int frame = 0; frame < 60 && bird.GetComponent<Rigidbody2D>().isKinematic; frame++) {
			Loop.Frame();
		}
		ReInput.players.GetPlayer(0).SetAxis("Horizontal", 0f);
		Assert.InRange(PlayerAPI.current.transform.position.x, 1.5f, 3f);
		Body(Prefabs.CharacterA, bird.transform.position + Vector3.right);
		Loop.Frames(150);
		Vector2 velocity = bird.GetComponent<Rigidbody2D>().velocity;
		Assert.Equal(2f, velocity.x, 1);
		Assert.Equal(1.5f, velocity.y, 1);
		Loop.Frames(220);
		Assert.True(bird == null);
		Assert.InRange(GameObject.Find("Feathers").transform.childCount, 5, 14);
	}

	[Fact]
	public void AnOverlayFadesOutWhileThePlayerIsBehindItAndBackWhenTheyLeave()
	{
		StartGame();
		SpriteRenderer rocks = Prefabs.Overlay(new Vector3(0f, 1.5f, 0f), 4f, 3f).GetComponent<SpriteRenderer>();
		Loop.Frames(7);
		Assert.InRange(rocks.color.a, 0.35f, 0.65f);
		Loop.Frames(10);
		Assert.Equal(0f, rocks.color.a);
		PlayerAPI.current.transform.position = new Vector3(8f, 1f, 0f);
		Loop.Frames(15);
		Assert.Equal(1f, rocks.color.a);
	}

	// TopWrapCollider takes its parent's width and top; ContentSizeFitterPadding its content's
	// height and its padding.
	[Fact]
	public void PiecesFitTheirParentOrTheirContent()
	{
		GameObject ledge = Prefabs.Ledge(new Vector3(2f, 1f, 0f), 4f, 2f);
		Loop.Frame();
		BoxCollider2D top = ledge.transform.Find("Top").GetComponent<BoxCollider2D>();
		Assert.Equal(new Vector2(4f, 0.2f), top.size);
		Assert.Equal(0.9f, top.center.y, 3);

		RectTransform panel = (RectTransform)Prefabs.FittedPanel(30f, 20f).transform;
		Assert.Equal(65f, panel.sizeDelta.y);
		Assert.Equal(10f, panel.position.y);
	}

	[Fact]
	public void APanelFittedInWidthTooGetsNoHeightPaddingInItsWidth()
	{
		GameObject panel = Prefabs.FittedPanel(30f);
		Prefabs.Set(panel.GetComponent<UnityEngine.UI.ContentSizeFitterPadding>(), "m_HorizontalFit", UnityEngine.UI.ContentSizeFitterPadding.FitMode.PreferredSize);
		panel.SetActive(false);
		panel.SetActive(true);
		Assert.Equal(new Vector2(100f, 45f), ((RectTransform)panel.transform).sizeDelta);
	}

	// SnapToGrid (on the door) moves what is off its half-unit grid onto it with a warning, and
	// leaves what is on it in peace; SpawnPrefab puts its prefab where it stands.
	[Fact]
	public void PiecesTakeTheirPlacesAsTheyWake()
	{
		System.IO.TextWriter console = System.Console.Error;
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetError(log);
		try {
			Assert.Equal(new Vector3(3.5f, 1.5f, 0f), Prefabs.Door(3.5f).transform.position);
			Assert.Equal("", log.ToString());
			Assert.Equal(new Vector3(17.5f, 1.5f, 0f), Prefabs.Door(17f).transform.position);
			Assert.Contains("has not been snapped", log.ToString());
		} finally {
			System.Console.SetError(console);
		}

		Prefabs.SpawnPoint(new Vector3(4f, 2f, 0f), Prefabs.EmptyGameObject());
		Assert.Equal(new Vector3(4f, 2f, 0f), GameObject.Find("EmptyGameObject(Clone)").transform.position);
	}

	[Fact]
	public void AParallaxIsSetUpWithTheCameraAndThePlayerOnceItsSceneHasLoaded()
	{
		StartGame();
		EZParallax parallax = Prefabs.Parallax().GetComponent<EZParallax>();
		Loop.Frame();
		Assert.True(parallax.initialized);
		Assert.Same(Camera.main.gameObject, parallax.m_mainCamera);
		Assert.Same(PlayerAPI.current.gameObject, parallax.m_playerObj);

		Walk(new Vector3(17f, 1f, 0f), 1f);
		Assert.Equal(Scenes.Second, Application.loadedLevelName);
		parallax = Object.FindObjectOfType<EZParallax>();
		Assert.Same(SceneLoader.current.sceneParallax, parallax.GetComponent<EZParallaxOverride>());
		Assert.True(parallax.initialized);
		Assert.Same(PlayerAPI.current.gameObject, parallax.m_playerObj);
	}
}
