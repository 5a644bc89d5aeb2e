using BehaviorDesigner.Runtime;
using HutongGames.PlayMaker.Actions;
using Rewired;
using UnityEngine;
using Xunit;

// The player's moves through the level's objects, its attacks, death and respawn, and the legacy
// controller, run by the frame loop.
public class PlayerTests : EngineTest
{
	// The stair rises 2 over 4 from x 4 to a landing; on it the player keeps 1.1 above its slope.
	[Fact]
	public void ThePlayerWalksUpAStairAndDownAgain()
	{
		StartGame();
		Prefabs.Stairs(new Vector3(4f, 0f, 0f), new Vector3(8f, 2f, 0f));
		Prefabs.Ground(4f).transform.position = new Vector3(10f, 1f, 0f);
		Transform player = PlayerAPI.current.transform;
		PlayerStairMonitor monitor = player.GetComponent<PlayerStairMonitor>();
		Player input = ReInput.players.GetPlayer(0);

		input.SetAxis("Horizontal", 1f);
		Loop.Frames(40);
		Assert.True(monitor.onStairs);
		Assert.Equal(1.1f + (player.position.x - 4f) / 2f, player.position.y, 2);
		Loop.Frames(40);
		Assert.False(monitor.onStairs);
		Assert.True(player.position.x > 10f);
		Assert.Equal(3f, player.position.y, 1);

		input.SetAxis("Horizontal", -1f);
		Loop.Frames(40);
		Assert.True(monitor.onStairs);
		Assert.Equal(1.1f + (player.position.x - 4f) / 2f, player.position.y, 2);
		Loop.Frames(40);
		input.SetAxis("Horizontal", 0f);
		Assert.False(monitor.onStairs);
		Assert.True(player.position.x < 2f);
		Assert.Equal(1f, player.position.y, 2);
	}

	// The first death wakes the player on the boat, whose FSM gives back its input; a later one
	// costs a tenth of the gold held, if any, and brings the player back, refilled, at the respawn
	// doorway of the scene whose zone it entered last.
	[Fact]
	public void ThePlayerWakesOnTheBoatAfterItsFirstDeathAndAfterLaterOnesAtItsRespawnPoint()
	{
		StartGame();
		Transform player = PlayerAPI.current.transform;
		StatsPlayer stats = player.GetComponent<StatsPlayer>();
		PlayerInputMonitor monitor = player.GetComponent<PlayerInputMonitor>();
		Transform hud = Menu.HudController.current.transform;
		Walk(new Vector3(17f, 1f, 0f), 1f);
		Assert.Equal(Scenes.Second, RespawnMonitor.lastScene);

		stats.ReceiveDamage(120, Vector2.zero, player, true);
		Loop.Frames(2);
		Assert.True(monitor.disableInput);
		Assert.False(hud.GetChild(0).gameObject.activeSelf);
		Assert.False(player.GetComponent<BehaviorTree>().enabled);
		Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Death"));
		Loop.Frames(340);
		Assert.Equal(Scenes.CharBoat, MapApi.current.currentScene);
		Assert.True(PlayerPrefsExt.GetBool("VISITED_NEVERLIGHT", false));
		Assert.False(monitor.disableInput);

		// Held gold, none the first time, costs a tenth.
		for (int gold = 0; gold <= 250; gold += 250) {
			if (gold > 0) {
				InventoryInterface.current.AddItem("GOLD", gold);
			}
			stats.ReceiveDamage(120, Vector2.zero, player, true);
			Loop.Frames(350);
			Assert.Equal(100, stats.health);
			Assert.Equal(50, stats.magic);
			Assert.Equal(Scenes.Second, Application.loadedLevelName);
			Assert.Equal(-16f, player.position.x, 2);
			Assert.Equal(gold * 9 / 10, InventoryInterface.current.GetItem("GOLD").quantity);
		}
		Assert.False(monitor.disableInput);
		Assert.True(GameObject.FindGameObjectWithTag("MenuApi").GetComponent<PlayMakerFSM>().enabled);
		Assert.True(hud.GetChild(0).gameObject.activeSelf);
	}

	// A later death after the player last passed First's zone, where it starts, reloads First, whose
	// own loader and player step aside for the shared ones, and brings the player back at the
	// respawn doorway beside the zone.
	[Fact]
	public void ALaterDeathAfterFirstsZoneBringsThePlayerBackAtFirstsRespawnDoorway()
	{
		StartGame();
		PlayerPrefsExt.SetBool("VISITED_NEVERLIGHT", true);
		Transform player = PlayerAPI.current.transform;
		player.position = new Vector3(10f, 1f, 0f);
		player.GetComponent<StatsPlayer>().ReceiveDamage(120, Vector2.zero, player, true);
		Loop.Frames(350);
		Assert.True(SceneLoader.current.loaded);
		Assert.Equal(Scenes.First, Application.loadedLevelName);
		Assert.Same(player, PlayerAPI.current.transform);
		Assert.Equal(0.5f, player.position.x, 2);
		Assert.Equal(1f, player.position.y, 2);
	}

	// Dead, the player has no move to hold it: the killing blow knocks it back till friction stops
	// it, where it lies.
	[Fact]
	public void FrictionStopsTheDeadPlayerTheKillingBlowKnocksBack()
	{
		StartGame();
		Transform player = PlayerAPI.current.transform;
		GameObject grat = new GameObject("Grat");
		grat.transform.position = new Vector3(-2f, 1f, 0f);
		player.GetComponent<StatsPlayer>().ReceiveDamage(120, new Vector2(100f, 50f), grat.transform, true);
		Loop.Frames(60);
		Assert.Equal(0f, player.GetComponent<Rigidbody2D>().velocity.x);
		Assert.InRange(player.position.x, 0.2f, 0.5f);
		float x = player.position.x;
		Loop.Frames(180);
		Assert.Equal(x, player.position.x);
	}

	// A blow that knocks the player back faster than it walks leaves it that speed, less friction,
	// once the hurt is over while it holds the way it is thrown, to the left as to the right.
	[Fact]
	public void AKnockbackFasterThanTheWalkKeepsItsSpeedWhileThePlayerHoldsThatWay()
	{
		StartGame();
		Transform player = PlayerAPI.current.transform;
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		Transform grat = new GameObject("Grat").transform;
		foreach (float way in new float[] { 1f, -1f }) {
			grat.position = player.position - new Vector3(way, 0f, 0f);
			player.GetComponent<StatsPlayer>().ReceiveDamage(1, new Vector2(1000f, 0f), grat, true);
			ReInput.players.GetPlayer(0).SetAxis("Horizontal", way);
			Loop.Frames(24);
			Assert.InRange(way * body.velocity.x, 14f, 16f);
			ReInput.players.GetPlayer(0).SetAxis("Horizontal", 0f);
			Loop.Frames(30);
		}
	}

	// The monitor hands the held actions to the tree; ToggleInput off holds the player and the menu
	// FSM still, on again lets the player walk.
	[Fact]
	public void TheMonitorHandsTheActionsToTheTreeUntilToggleInputTurnsThemOff()
	{
		StartGame();
		BehaviorTree tree = PlayerAPI.current.GetComponent<BehaviorTree>();
		Player input = ReInput.players.GetPlayer(0);
		input.SetAxis("Horizontal", 0.5f);
		input.SetAxis("Vertical", -0.8f);
		Loop.Frames(2);
		Assert.Equal(0.5f, ((SharedFloat)tree.GetVariable("hSpeed")).Value);
		Assert.Equal(-0.8f, ((SharedFloat)tree.GetVariable("vSpeed")).Value);
		Assert.True(((SharedBool)tree.GetVariable("crouch")).Value);

		input.SetAxis("Vertical", 0f);
		input.SetAxis("Horizontal", 1f);
		PlayMakerFSM fsm = new GameObject("Cutscene").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Playing", new ToggleInput { active = false }).AddTransition("END", "Done");
		fsm.Fsm.AddState("Done", new ToggleInput { active = true });
		Loop.Frames(30);
		Transform player = PlayerAPI.current.transform;
		Assert.Equal(0f, player.position.x, 2);
		Assert.False(GameObject.FindGameObjectWithTag("MenuApi").GetComponent<PlayMakerFSM>().enabled);
		fsm.SendEvent("END");
		Loop.Frames(30);
		Assert.True(player.position.x > 3f);
		Assert.True(GameObject.FindGameObjectWithTag("MenuApi").GetComponent<PlayMakerFSM>().enabled);
	}

	// A scene with no menu FSM: ToggleInput still holds the player's input.
	[Fact]
	public void ToggleInputHoldsThePlayerWhereNoMenuFsmIs()
	{
		StartGame();
		Object.Destroy(GameObject.FindGameObjectWithTag("MenuApi"));
		Loop.Frame();
		Run(new GameObject("Cutscene"), new ToggleInput { active = false });
		Assert.True(PlayerAPI.current.GetComponent<PlayerInputMonitor>().disableInput);
	}

	// The highest the player rises over the frames given.
	static float Peak(Transform player, int frames)
	{
		float peak = player.position.y;
		for (int i = 0; i < frames; i++) {
			Loop.Frame();
			peak = Mathf.Max(peak, player.position.y);
		}
		return peak;
	}

	// It slides the way it walked last, left.
	[Fact]
	public void ThePlayerWalksJumpsHighOrShortCrouchesStillAndSlidesOnAnAttack()
	{
		StartGame();
		Transform player = PlayerAPI.current.transform;
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		Player input = ReInput.players.GetPlayer(0);
		input.SetAxis("Horizontal", -0.5f);
		Loop.Frames(10);
		Assert.Equal(-3.765f, body.velocity.x, 3);
		input.SetAxis("Horizontal", 0f);

		input.SetButton("Jump", true);
		Assert.InRange(Peak(player, 60), 5.1f, 5.3f);
		input.SetButton("Jump", false);
		Loop.Frames(30);
		input.SetButton("Jump", true);
		Loop.Frames(5);
		input.SetButton("Jump", false);
		Assert.InRange(Peak(player, 60), 2.1f, 2.3f);

		float x = player.position.x;
		input.SetAxis("Horizontal", 1f);
		input.SetAxis("Vertical", -1f);
		Loop.Frames(20);
		Assert.Equal(x, player.position.x, 2);
		Assert.True(player.GetComponent<Animator>().GetBool("Crouch"));
		input.SetButton("Attack", true);
		Loop.Frames(3);
		input.SetButton("Attack", false);
		Assert.Equal(-14.53f, body.velocity.x, 2);
		Loop.Frames(30);
		Assert.Equal(0f, body.velocity.x);
		Assert.InRange(x - player.position.x, 5f, 5.6f);
		input.SetAxis("Horizontal", 0f);
		input.SetAxis("Vertical", 0f);
	}

	// Down with Jump on a one-way platform drops through it without a jump first, whichever frame
	// the press comes in.
	[Fact]
	public void DownWithJumpDropsThroughAPlatformWithoutJumpingFirst()
	{
		StartGame();
		Prefabs.Platform(3f, 3.25f, 4f);
		Transform player = PlayerAPI.current.transform;
		Player input = ReInput.players.GetPlayer(0);
		for (int wait = 0; wait < 5; wait++) {
			player.position = new Vector3(3f, 4.25f, 0f);
			Loop.Frames(20 + wait);
			input.SetAxis("Vertical", -1f);
			input.SetButton("Jump", true);
			Assert.True(Peak(player, 40) < 4.3f);
			input.SetAxis("Vertical", 0f);
			input.SetButton("Jump", false);
			Assert.Equal(1f, player.position.y, 2);
		}
	}

	// Up the ladder and down within its ends, a jump off onto the one-way platform beside it, a
	// drop through it, a jump up through it; away from the ladder, up climbs nothing.
	[Fact]
	public void ThePlayerClimbsALadderJumpsOffOntoAPlatformDropsThroughAndJumpsBackUp()
	{
		StartGame();
		Prefabs.Ladder(3f, 1f, 4.25f);
		Prefabs.Platform(6f, 3.25f, 4f);
		Transform player = PlayerAPI.current.transform;
		Player input = ReInput.players.GetPlayer(0);
		player.position = new Vector3(3f, 1f, 0f);
		Loop.Frames(2);

		input.SetAxis("Vertical", 1f);
		Loop.Frames(60);
		Assert.Equal(3f, player.position.x);
		Assert.InRange(player.position.y, 4.1f, 4.25f);
		input.SetAxis("Vertical", -1f);
		Loop.Frames(60);
		Assert.InRange(player.position.y, 1f, 1.1f);
		input.SetAxis("Vertical", 1f);
		Loop.Frames(60);
		input.SetAxis("Vertical", 0f);
		input.SetAxis("Horizontal", 1f);
		input.SetButton("Jump", true);
		Loop.Frames(20);
		input.SetButton("Jump", false);
		Loop.Frames(10);
		input.SetAxis("Horizontal", 0f);
		Loop.Frames(60);
		Assert.InRange(player.position.x, 4f, 8f);
		Assert.Equal(4.25f, player.position.y, 2);

		input.SetAxis("Vertical", -1f);
		input.SetButton("Jump", true);
		Loop.Frames(60);
		input.SetAxis("Vertical", 0f);
		input.SetButton("Jump", false);
		Loop.Frames(30);
		Assert.Equal(1f, player.position.y, 2);
		input.SetButton("Jump", true);
		Loop.Frames(60);
		input.SetButton("Jump", false);
		Loop.Frames(30);
		Assert.Equal(4.25f, player.position.y, 2);

		player.position = new Vector3(-3f, 1f, 0f);
		input.SetAxis("Vertical", 1f);
		Loop.Frames(30);
		input.SetAxis("Vertical", 0f);
		Assert.Equal(-3f, player.position.x);
		Assert.Equal(1f, player.position.y, 2);
	}

	// A forced jump that opens a sequence lifts the player and lets the sequence go on, here to the
	// jump's animation.
	[Fact]
	public void AForcedJumpLiftsThePlayerAndItsSequenceGoesOn()
	{
		StartGame();
		Transform player = PlayerAPI.current.transform;
		player.GetComponent<BehaviorTree>().RootTask = new BehaviorDesigner.Runtime.Tasks.Sequence { Children = {
			new BehaviorDesigner.Runtime.Tasks.PlayerJumpForce(), Prefabs.Set(new AnimationPlay(), "animatorStateName", "Jumping")
		} };
		Loop.Frame();
		Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 0f);
		Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Jumping"));
	}

	// Each swing's hit box hits the foe in reach once, and the foe's FSM tells it was a cut; a
	// fireball spends the player's magic and burns it, and with too little magic none is cast.
	[Fact]
	public void EachSwingHitsAFoeOnceAndAFireballBurnsItWhileMagicLasts()
	{
		StartGame();
		Stats grat = Foe(1.5f);
		Transform player = PlayerAPI.current.transform;
		StatsPlayer stats = player.GetComponent<StatsPlayer>();
		Player input = ReInput.players.GetPlayer(0);
		for (int swing = 1; swing <= 2; swing++) {
			input.SetButton("Attack", true);
			Loop.Frames(3);
			input.SetButton("Attack", false);
			Loop.Frames(30);
			Assert.Equal(30 - 5 * swing, grat.health);
			Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
			Assert.False(player.Find("HitBox").gameObject.activeSelf);
		}
		Assert.True(GameObject.Find("CombatApi(Clone)").GetComponent<CombatApi>().on);
		PlayMakerFSM reaction = grat.gameObject.AddComponent<PlayMakerFSM>();
		reaction.Fsm.AddState("Hit", new IsDamageType { gameObject = new HutongGames.PlayMaker.FsmOwnerDefault(), damageType = DamageType.Sword, trueEvent = new HutongGames.PlayMaker.FsmEvent("CUT") }).AddTransition("CUT", "Cut");
		reaction.Fsm.AddState("Cut");
		Loop.Frame();
		Assert.Equal("Cut", reaction.Fsm.ActiveStateName);

		for (int cast = 0; cast < 2; cast++) {
			input.SetButton("Special", true);
			Loop.Frames(3);
			input.SetButton("Special", false);
			Loop.Frames(20);
		}
		Assert.Equal(10, grat.health);
		Assert.True(grat.fire);
		Assert.InRange(stats.magic, 0, 1);
		Assert.Null(GameObject.Find("Fireball(Clone)"));
	}

	// Walking left turns the player, so its swing and its fireball hit a foe on its left.
	[Fact]
	public void ThePlayerTurnsAsItWalksAndSwingsAndCastsThatWay()
	{
		StartGame();
		Player input = ReInput.players.GetPlayer(0);
		input.SetAxis("Horizontal", -1f);
		Loop.Frames(10);
		input.SetAxis("Horizontal", 0f);
		Stats grat = Foe(PlayerAPI.current.transform.position.x - 1.5f);
		foreach (string button in new string[] { "Attack", "Special" }) {
			input.SetButton(button, true);
			Loop.Frames(3);
			input.SetButton(button, false);
			Loop.Frames(40);
		}
		Assert.Equal(15, grat.health);
		Assert.True(grat.fire);
	}

	[Fact]
	public void TheHealSpellHealsThirtyPercentOverTwoSeconds()
	{
		StartGame();
		StatsPlayer stats = PlayerAPI.current.GetComponent<StatsPlayer>();
		stats.health = 50;
		PlayerAPI.current.SendMessage("CastHeal");
		Loop.Frames(150);
		// 30 of 100, and a point of regeneration.
		Assert.Equal(81, stats.health);
	}

	// The older player on Unity's Input: it walks at 10, jumps, swings the weapon its FSM is named
	// after till the attack's clip ends the swing, and slides on an attack while crouching till the
	// slide's clip ends it. Let go, it keeps walking at 10 (its cap keeps a speed at or over it), so
	// the ground is long.
	[Fact]
	public void TheLegacyControllerWalksJumpsSwingsTheWeaponSetAndSlides()
	{
		Transform player = StartLegacyGame(100f);
		Input.SetAxis("Horizontal", 1f);
		Loop.Frames(60);
		Input.SetAxis("Horizontal", 0f);
		Assert.InRange(player.position.x, 9.5f, 10.5f);

		Input.SetHeld("Jump", true);
		Assert.InRange(Peak(player, 40), 1.9f, 2.2f);
		Input.SetHeld("Jump", false);
		Loop.Frames(20);

		PlayMakerFSM[] weapons = player.GetComponents<PlayMakerFSM>();
		Input.SetHeld("Fire1", true);
		Loop.Frames(3);
		Input.SetHeld("Fire1", false);
		Assert.Equal("Swing", weapons[0].Fsm.ActiveStateName);
		player.SendMessage("SetWeapon", "SwordHeavy");
		Loop.Frame();
		Input.SetHeld("Fire1", true);
		Loop.Frames(3);
		Input.SetHeld("Fire1", false);
		Assert.False(weapons[0].enabled);
		Assert.Equal("Swing", weapons[1].Fsm.ActiveStateName);
		Loop.Frames(25);
		Assert.Equal("Ready", weapons[1].Fsm.ActiveStateName);

		Loop.Frame();
		Input.SetAxis("Vertical", -1f);
		Input.SetHeld("Fire1", true);
		Loop.Frames(3);
		Input.SetHeld("Fire1", false);
		Input.SetAxis("Vertical", 0f);
		Assert.Equal(14.53f, player.GetComponent<Rigidbody2D>().velocity.x, 2);
		Loop.Frames(25);
		Assert.Equal(0f, player.GetComponent<Rigidbody2D>().velocity.x);
	}
}
