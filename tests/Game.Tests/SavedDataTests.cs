/*
 * Tests what the game's FSM actions save to PlayerPrefs. Bools are saved under plain keys, and
 * bools and floats under an object's UniqueId, which is the FSM's own object when no target is
 * given. A debug start of PlayerPrefsManager clears these keys. The play time is read through
 * GetGameTime as it grows from its saved value.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

// What the game saves in PlayerPrefs: flags and values by key or by an object's UniqueId, and the
// play time.
public class SavedDataTests : EngineTest
{
	[Fact]
	public void AnFsmSavesFlagsAndValuesAndReadsThemBackUntilADebugStartClearsThem()
	{
		GameObject chest = new GameObject("Chest");
		chest.AddComponent<UniqueId>().uniqueId = "chest-1";
		GameObject purse = new GameObject("Purse");
		purse.AddComponent<UniqueId>().uniqueId = "purse-1";
		FsmOwnerDefault ofPurse = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = purse };
		FsmBool a = new FsmBool(), b = new FsmBool(), unsaved = new FsmBool();
		FsmFloat gold = new FsmFloat();
		PlayMakerFSM fsm = chest.AddComponent<PlayMakerFSM>();
		// The first check finds no chest-1 key and sends CLOSED. Save writes, then FINISHED leads
		// to Load, whose own check now finds chest-1 true and sends OPEN, so reaching Open proves
		// the round trip.
		fsm.Fsm.AddState("Check", new PlayerPrefsGetUniqueBool { falseEvent = new FsmEvent("CLOSED"), trueEvent = new FsmEvent("OPEN") }).AddTransition("CLOSED", "Save").AddTransition("OPEN", "Open");
		fsm.Fsm.AddState("Save",
			new PlayerPrefsSetBool { keys = new FsmString[] { "a", "b" }, values = new FsmBool[] { true, false } },
			new PlayerPrefsSetUniqueBool { newValue = true },
			new PlayerPrefsSetUniqueFloat { target = ofPurse, newValue = 12.5f }).AddTransition("FINISHED", "Load");
		// Key c was never saved, so unsaved takes the default of true.
		fsm.Fsm.AddState("Load",
			new PlayerPrefsGetBool { keys = new FsmString[] { "a", "b", "c" }, variables = new FsmBool[] { a, b, unsaved }, defaultValue = true },
			new PlayerPrefsGetUniqueFloat { target = ofPurse, storeFloat = gold },
			new PlayerPrefsGetUniqueBool { falseEvent = new FsmEvent("CLOSED"), trueEvent = new FsmEvent("OPEN") }).AddTransition("OPEN", "Open");
		fsm.Fsm.AddState("Open");

		Loop.Frame();
		Assert.Equal("Open", fsm.Fsm.ActiveStateName);
		// Bools are kept as the ints 1 and 0.
		Assert.Equal(new[] { 1, 0, 1 }, new[] { PlayerPrefs.GetInt("a"), PlayerPrefs.GetInt("b"), PlayerPrefs.GetInt("chest-1") });
		Assert.Equal(new[] { true, false, true }, new[] { a.Value, b.Value, unsaved.Value });
		Assert.Equal(12.5f, gold.Value);
		Assert.Equal(12.5f, PlayerPrefs.GetFloat("purse-1"));

		GameObject prefs = new GameObject("PlayerPrefsManager");
		// The object stays inactive while debug is set, so the manager starts with debug already
		// true only once it is activated.
		prefs.SetActive(false);
		Prefabs.Set(prefs.AddComponent<PlayerPrefsManager>(), "debug", true);
		prefs.SetActive(true);
		Assert.False(PlayerPrefs.HasKey("a") || PlayerPrefs.HasKey("chest-1"));
	}

	[Fact]
	public void ThePlayTimeGoesOnFromItsSavedValueAMinuteAtATime()
	{
		PlayerPrefs.SetFloat("TIME_PLAYED", 120f);
		// The tracker as the loader places it under the shared root.
		GameObject shared = new GameObject("_Shared");
		((GameObject)Object.Instantiate(Prefabs.TimeTracker())).transform.parent = shared.transform;
		FsmFloat time = new FsmFloat();
		PlayMakerFSM fsm = new GameObject("Clock").AddComponent<PlayMakerFSM>();
		// READ leads from Read back to itself, so each event runs GetGameTime again.
		fsm.Fsm.AddState("Read", new GetGameTime { storeTime = time }).AddTransition("READ", "Read");

		// 1800 frames do not reach the next minute, so 120 is read unchanged; 3660 frames in all
		// pass one, adding 60.
		Loop.Frames(1800);
		fsm.SendEvent("READ");
		Assert.Equal(120f, time.Value);
		Loop.Frames(1860);
		fsm.SendEvent("READ");
		Assert.InRange(time.Value, 180f, 180.1f);
	}
}
