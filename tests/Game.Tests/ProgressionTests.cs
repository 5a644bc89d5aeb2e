/*
 * Tests how progression works in a started game. A gain of experience in one skill raises that
 * skill's level, the overall level and the points, and the notifications and readouts show the
 * result. The weapon skill tree menu lets the player hover a node to select it, and UnlockSkill
 * spends a point on it. Decisions are read both from PlayMaker FSMs and from Lua, and the journal
 * lists the quests. The skill tree tests load the first scene themselves through SkillMenu so that
 * the weapon gain comes before the menu is made; the other tests begin with StartGame.
 */
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Menu;
using PixelCrushers.DialogueSystem;
using Skill;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Progression and story in the started game: experience and its readouts, the skill tree,
// decisions, quests and the journal.
public class ProgressionTests : EngineTest
{
	[Fact]
	public void GainsRaiseLevelsGivePointsAndTheReadoutsShowThem()
	{
		StartGame();
		ExperienceApi exp = ExperienceApi.current;
		StatsPlayer player = PlayerAPI.current.GetComponent<StatsPlayer>();
		Text note = Menu.Notification.current.GetComponent<Text>();

		// The gain is expected to leave magic where this spend put it.
		player.SpendMagic(25);
		exp.AddForagingExp(150);
		Assert.Equal(25, player.magic);
		// A foraging gain of 150 also adds 2 ability experience, and the total is their sum: 150 +
		// 2 = 152.
		Assert.Equal(new[] { 2, 150, 152 }, new[] { exp.abilityExp, exp.foragingExp, exp.exp });
		// The level fields count from 0, so foraging level 1 and overall level 1 appear as level 2
		// in the notifications and in the Level readout.
		Assert.Equal(new[] { 0, 1, 1, 1 }, new[] { exp.abilityLv, exp.foragingLv, exp.level, exp.skillPoints });
		// The notification shows one message at a time: the skill line comes first, and 125 frames
		// later the level line has replaced it.
		Loop.Frame();
		Assert.Equal("Skill Foraging now level 2", note.text);
		Loop.Frames(125);
		Assert.Equal("Reached level 2", note.text);

		GameObject readouts = Prefabs.Readouts(player);
		// The readouts are made after the gain, and this frame lets them fill in from the current
		// values.
		Loop.Frame();
		Slider bar = readouts.GetComponentInChildren<Slider>();
		// The bar runs from 100 to 200 and sits at the total of 152; its values are floats, so
		// they are rounded before comparing.
		Assert.Equal(new[] { 100, 200, 152 }, new[] { bar.minValue, bar.maxValue, bar.value }.Select(Mathf.RoundToInt));
		// Each name is a child path under the readouts, and SkillPointAlert/Points shows the one
		// unspent point.
		Assert.Equal(new[] { "2", "1", player.magic.ToString() }, new[] { "Level", "SkillPointAlert/Points", "Magic" }.Select(n => readouts.transform.Find(n).GetComponent<Text>().text));

		// Setting Sharpen is expected to use up that point, which hides the alert.
		exp.SetSkill("Sharpen", true);
		Loop.Frame();
		Assert.False(readouts.transform.Find("SkillPointAlert").gameObject.activeSelf);
	}

	[Fact]
	public void AGainPastTheLastThresholdEndsAtTheLastLevel()
	{
		StartGame();
		// 20000 dialogue experience runs past the last threshold, so the dialogue level, the
		// overall level and the points all stop at 99.
		ExperienceApi.current.AddDialogueExp(20000);
		Assert.Equal(new[] { 99, 99, 99 }, new[] { ExperienceApi.current.dialogueLv, ExperienceApi.current.level, ExperienceApi.current.skillPoints });
	}

	// The game with Sharpen stubbed, and the skill menu opened after a weapon gain.
	static GameObject SkillMenu(int weaponExp)
	{
		Scenes.Register();
		Prefabs.SkillStubs("Sharpen");
		Application.LoadLevelAdditive(Scenes.First);
		// Three frames let the additively loaded scene start before the weapon gain, and the menu
		// is instantiated only after the gain.
		Loop.Frames(3);
		ExperienceApi.current.AddWeaponExp(weaponExp, 0);
		GameObject menu = (GameObject)Object.Instantiate(Prefabs.SkillMenu());
		Loop.Frame();
		return menu;
	}

	static SkillNode Node(GameObject menu, string skill)
	{
		// Nodes are found by skill name under Wrapper/Weapon.
		return menu.transform.Find("Wrapper/Weapon/" + skill).GetComponent<SkillNode>();
	}

	[Fact]
	public void UnlockingASkillSpendsAPointAndTheStatsTakeIt()
	{
		GameObject menu = SkillMenu(250);
		ExperienceApi exp = ExperienceApi.current;
		// A weapon gain of 250 leaves Sharpen unlocked with 2 points to spend.
		Assert.True(exp.IsSkillUnlocked("Sharpen"));
		Assert.Equal(2, exp.skillPoints);
		Assert.True(Node(menu, "Sharpen").transform.Find("Unlocked").gameObject.activeSelf);
		// Alpha 1 marks Cleave as the one node open to unlock; Whirlwind is dimmed to 0.3 until
		// Cleave is unlocked.
		Assert.Equal(new[] { 0.3f, 1f, 0.3f }, new[] { "Sharpen", "Cleave", "Whirlwind" }.Select(s => Node(menu, s).GetComponent<Image>().color.a));

		// Hovering a node selects it: the title takes its name and the Unlock button shows.
		Node(menu, "Cleave").OnPointerEnter(new PointerEventData(null));
		Assert.Equal("Cleave", menu.transform.Find("Title").GetComponent<Text>().text);
		Assert.True(menu.transform.Find("Unlock").gameObject.activeSelf);
		// UnlockSkill acts on the hovered node. One point goes, attack becomes 23, Whirlwind
		// brightens to 1, and the button hides for the now unlocked node.
		menu.GetComponent<SkillManager>().UnlockSkill();
		Assert.Equal(1, exp.skillPoints);
		Assert.Equal(23, PlayerAPI.current.GetComponent<StatsPlayer>().currentStats.attack);
		Assert.True(Node(menu, "Cleave").transform.Find("Unlocked").gameObject.activeSelf);
		Assert.Equal(1f, Node(menu, "Whirlwind").GetComponent<Image>().color.a);
		Assert.False(menu.transform.Find("Unlock").gameObject.activeSelf);
	}

	[Fact]
	public void WithNoPointNothingUnlocks()
	{
		GameObject menu = SkillMenu(0);
		Assert.Equal(0, ExperienceApi.current.skillPoints);
		// With no points the button stays hidden, and calling UnlockSkill anyway changes neither
		// the skill nor the points.
		Node(menu, "Cleave").OnPointerEnter(new PointerEventData(null));
		Assert.False(menu.transform.Find("Unlock").gameObject.activeSelf);
		menu.GetComponent<SkillManager>().UnlockSkill();
		Assert.False(ExperienceApi.current.IsSkillUnlocked("Cleave"));
		Assert.Equal(0, ExperienceApi.current.skillPoints);
	}

	[Fact]
	public void ADecisionReadsItsDefaultUntilSetAndDrivesTheFsm()
	{
		StartGame();
		Fsm fsm = new GameObject("Guard").AddComponent<PlayMakerFSM>().Fsm;
		FsmBool trusted = fsm.Variables.Add(new FsmBool { Name = "trusted" });
		// GetDecision stores the value in trusted and sends YES or NO; CHAR_TRUST reads true
		// before anything sets it.
		fsm.AddState("Ask", new GetDecision { decisionId = "CHAR_TRUST", storeBool = trusted, trueEvent = new FsmEvent("YES"), falseEvent = new FsmEvent("NO") })
			.AddTransition("YES", "Trusted").AddTransition("NO", "Wary");
		fsm.AddState("Trusted");
		fsm.AddState("Wary");
		Loop.Frame();
		Assert.Equal("Trusted", fsm.ActiveStateName);
		Assert.True(trusted.Value);
		Assert.True(Lua.Run("return GetDecision(\"CHAR_TRUST\")").AsBool);

		Lua.Run("SetDecision(\"CHAR_TRUST\", false)");
		// Reset puts the FSM back in Ask, so on the next frame the action reads the value Lua just
		// set.
		fsm.GameObject.GetComponent<PlayMakerFSM>().Reset();
		Loop.Frame();
		Assert.Equal("Wary", fsm.ActiveStateName);
		Assert.False(trusted.Value);
		Assert.False(DecisionApi.current.GetDecision("CHAR_TRUST"));
	}

	[Fact]
	public void AnIdThatIsNoRowReadsFalseAndIsNotSet()
	{
		StartGame();
		// Ids must match exactly: the lower-case form is no row, so setting it keeps nothing,
		// while KILLED_SA is kept.
		DecisionApi.current.SetDecision("char_trust", true);
		Assert.False(DecisionApi.current.GetDecision("char_trust"));
		DecisionApi.current.SetDecision("KILLED_SA", true);
		Assert.True(DecisionApi.current.GetDecision("KILLED_SA"));
	}

	[Fact]
	public void TheJournalListsTheQuestsInOrderAndShowsTheSelectedOnesEntries()
	{
		StartGame();
		GameObject journal = (GameObject)Object.Instantiate(Prefabs.Journal());
		Loop.Frame();

		Transform list = journal.transform.Find("List");
		// Titles appear in list order; the second quest is marked a sidequest and the third a
		// success.
		Assert.Equal(new[] { "A Discarded Child", "Lost Cheese", "The Old Well" }, list.Cast<Transform>().Select(t => t.Find("Title").GetComponent<Text>().text));
		Assert.True(list.GetChild(1).Find("Type/Sidequest").gameObject.activeSelf);
		Assert.True(list.GetChild(2).Find("Status/Success").gameObject.activeSelf);
		// The first quest takes the focus and shows its details.
		Assert.Equal("A Discarded Child", journal.transform.Find("Details/Title").GetComponent<Text>().text);
		// The focused quest's entries are the Text children of Details/Points, in order; the first
		// is drawn at alpha 0.4 and the second at 1.
		Text[] points = journal.transform.Find("Details/Points").Cast<Transform>().Select(t => t.Find("Text").GetComponent<Text>()).ToArray();
		Assert.Equal(new[] { "Search the woods", "Follow the tracks" }, points.Select(t => t.text));
		Assert.Equal(new[] { 0.4f, 1f }, points.Select(t => t.color.a));

		// An entry set through Lua is seen both by Lua's IsQuestTask and by QuestLog.
		Lua.Run("SetQuestTask(\"A Discarded Child\", 1, \"success\")");
		Assert.True(Lua.Run("return IsQuestTask(\"A Discarded Child\", 1, \"success\")").AsBool);
		Assert.Equal(QuestState.Success, QuestLog.GetQuestEntryState("A Discarded Child", 1));
	}
}
