/*
 * Tracks the player's overall level and six skill tracks. Each track has an experience total and a
 * curve that gives the running total needed for each level. It also holds unlockable skills loaded
 * from Resources. The public Add...Exp methods turn game events into an amount, and AddExp adds
 * that amount to the matching skill and to overall experience, then loops level-ups. Each overall
 * level grants a skill point that SetSkill spends. current is set in Awake, while equip and notify
 * are found in Start, so level-ups need Start to have run.
 */
using UnityEngine;
using System.Collections.Generic;	
using System.Linq;

namespace Skill {
	public class ExperienceApi : MonoBehaviour {

		private Equipment.PlayerEquipment equip;
		private Menu.Notification notify;
		/// <summary>
		/// Set in Awake; the instance that wakes last is the one stored.
		/// </summary>
		public static ExperienceApi current;

		[SerializeField] bool debug;

		[Header ("Skill Curves")]
		public AnimationCurve expLevel;
		[HideInInspector]
		public int exp;
		[HideInInspector]
		public int levelNext;

		[SerializeField] AnimationCurve weapons;
		[HideInInspector]
		public int weaponExp;
		[HideInInspector]
		public int weaponLvNext;

		[SerializeField] AnimationCurve alchemy;
		[HideInInspector]
		public int alchemyExp;
		[HideInInspector]
		public int alchemyLvNext;

		[SerializeField] AnimationCurve dialogue;
		[HideInInspector]
		public int dialogueExp;
		[HideInInspector]
		public int dialogueLvNext;

		[SerializeField] AnimationCurve ability;
		[HideInInspector]
		public int abilityExp;
		[HideInInspector]
		public int abilityLvNext;

		[SerializeField] AnimationCurve foraging;
		[HideInInspector]
		public int foragingExp;
		[HideInInspector]
		public int foragingLvNext;

		[SerializeField] AnimationCurve defense;
		[HideInInspector]
		public int defenseExp;
		[HideInInspector]
		public int defenseLvNext;


		[Header ("Skill Level Override")]
		public int skillPoints;
		public int level;
		public int weaponLv;
		public int alchemyLv;
		public int dialogueLv;
		public int abilityLv;
		public int foragingLv;
		public int defenseLv;

		/// <summary>
		/// Keyed by prefab name, which is the instance name with its (Clone) suffix removed.
		/// </summary>
		private Dictionary <string, SkillData> skillDictionary = new Dictionary<string, SkillData>();
		/// <summary>
		/// Highest reachable level; level checks stop here and next-level lookups are clamped to
		/// it.
		/// </summary>
		private int maxLv = 99;

		void Awake () {
			current = this;
			
			Object[] list = Resources.LoadAll("Inventory/Skills");
			foreach(Object o in list)
			{
				GameObject g = (GameObject) Instantiate(o);
				g.transform.SetParent(transform);
				skillDictionary[g.name.Replace("(Clone)",string.Empty)] = g.GetComponent<SkillData>();
			}

			// Each ...Next field holds the truncated curve total for the following level, clamped
			// at maxLv. At level 4 with a curve value of 150.7 at 5, levelNext is 150.
			levelNext = (int)(expLevel.Evaluate(Mathf.Min(level + 1, maxLv)));
			weaponLvNext = (int)(weapons.Evaluate(Mathf.Min(weaponLv + 1, maxLv)));
			alchemyLvNext = (int)(alchemy.Evaluate(Mathf.Min(alchemyLv + 1, maxLv)));
			dialogueLvNext = (int)(dialogue.Evaluate(Mathf.Min(dialogueLv + 1, maxLv)));
			abilityLvNext = (int)(ability.Evaluate(Mathf.Min(abilityLv + 1, maxLv)));
			foragingLvNext = (int)(foraging.Evaluate(Mathf.Min(foragingLv + 1, maxLv)));
			defenseLvNext = (int)(defense.Evaluate(Mathf.Min(defenseLv + 1, maxLv)));

			if (!this.debug) {
				// Expects a child named Debug, which is removed unless the debug flag is set.
				Destroy (transform.Find ("Debug").gameObject);
			}
		}

		void Start () {
			equip = GameObjectExt.FindClone ("InventoryApi").GetComponent<Equipment.PlayerEquipment> ();
			notify = GameObjectExt.FindClone ("Notification").GetComponent<Menu.Notification> ();
		}

		//start skill methods 
		public bool IsSkillUnlocked(string id){
			// The dictionary indexer throws KeyNotFoundException for an unknown id.
			return skillDictionary[id].unlocked;
		}

		public bool IsSkillAvailable(string id){
			SkillData skill = GetSkill(id);
			// A skill that is already unlocked, or an empty point pool, rules the skill out; a
			// skill with no requirements is open.
			if (skill.unlocked || skillPoints <= 0) {
				return false;
			} else if (skill.requirements.Count == 0) {
				return true;
			}
			// One unlocked requirement is enough. Each requirement's object name must match a
			// dictionary key.
			foreach(SkillData sk in skill.requirements) {
				if((IsSkillUnlocked(sk.name))) {
					return true;
				} 
			}
			return false;
		}

		public SkillData GetSkill(string id){
			return skillDictionary[id];
		}

		public void SetSkill(string id, bool unlocked){
			// Needs at least one point even when locking; only unlocking spends a point, and
			// locking gives none back.
			if(skillPoints< 1){ return; }
			if (unlocked) {
				skillPoints--;
			}
			skillDictionary [id].unlocked = unlocked;
			// equip is only set in Start, so calls made earlier skip the stats refresh.
			if (equip != null) {
				equip.UpdateStats ();
			}
		}

		public List<SkillData> GetAllSkills () {
			// Returns only the unlocked skills, as a new list.
			return skillDictionary.Values.Where(i => i.unlocked == true).ToList ();
		}

		//start experience methods
		bool IsNewLv(ExpCategory cat) {
			bool val = false;
			switch (cat) {
			case (ExpCategory.Ability):
				// A track at maxLv never levels further. For example, abilityLv 3 with a curve
				// value of 100 at 4 and abilityExp 120 gives true.
				val = abilityLv < maxLv && abilityExp >= ability.Evaluate (Mathf.Min (abilityLv + 1, maxLv));
				break;
			case (ExpCategory.Alchemy):
				val = alchemyLv < maxLv && alchemyExp >= alchemy.Evaluate (Mathf.Min (alchemyLv + 1, maxLv));
				break;
			case (ExpCategory.Defense):
				val = defenseLv < maxLv && defenseExp >= defense.Evaluate (Mathf.Min (defenseLv + 1, maxLv));
				break;
			case (ExpCategory.Dialogue):
				val = dialogueLv < maxLv && dialogueExp >= dialogue.Evaluate (Mathf.Min (dialogueLv + 1, maxLv));
				break;
			case (ExpCategory.Foraging):
				val = foragingLv < maxLv && foragingExp >= foraging.Evaluate (Mathf.Min (foragingLv + 1, maxLv));
				break;
			case (ExpCategory.Weapon):
				val = weaponLv < maxLv && weaponExp >=  weapons.Evaluate (Mathf.Min (weaponLv + 1, maxLv));
				break;
			}
			return val;
		}

		bool IsNewLv() {
			return level < maxLv && exp >= expLevel.Evaluate(Mathf.Min(level + 1, maxLv));
		}

		void AddExp(ExpCategory cat, int amount) {
			switch (cat) {
			case (ExpCategory.Ability):
				abilityExp += amount;
				break;
			case (ExpCategory.Alchemy):
				alchemyExp += amount;
				break;
			case (ExpCategory.Defense):
				defenseExp += amount;
				break;
			case (ExpCategory.Dialogue):
				dialogueExp += amount;
				break;
			case (ExpCategory.Foraging):
				foragingExp += amount;
				break;
			case (ExpCategory.Weapon):
				weaponExp += amount;
				break;
			}
			// Every skill gain also counts toward overall experience.
			exp += amount;

			// Loops so one large gain can pass several thresholds, up to maxLv. Experience is never
			// reset, so each threshold is a running total.
			while (IsNewLv(cat)) {
				AddLv(cat);
			}
			while (IsNewLv()) {
				AddLv();
			}
		}

		void AddLv(ExpCategory cat) {
			string text = "Skill " + cat.ToString() + " now level ";
			switch (cat) {
			case (ExpCategory.Ability):
				abilityLv++;
				abilityLvNext = (int)(ability.Evaluate(Mathf.Min(abilityLv + 1, maxLv)));
				// Levels are stored from zero and shown plus one, so a level going from 3 to 4
				// reports level 5.
				text += (abilityLv + 1);
				break;
			case (ExpCategory.Alchemy):
				alchemyLv++;
				alchemyLvNext = (int)(alchemy.Evaluate(Mathf.Min(alchemyLv + 1, maxLv)));
				text += (alchemyLv + 1);
				break;
			case (ExpCategory.Defense):
				defenseLv++;
				defenseLvNext = (int)(defense.Evaluate(Mathf.Min(defenseLv + 1, maxLv)));
				text += (defenseLv + 1);
				break;
			case (ExpCategory.Dialogue):
				dialogueLv++;
				dialogueLvNext = (int)(dialogue.Evaluate(Mathf.Min(dialogueLv + 1, maxLv)));
				text += (dialogueLv + 1);
				break;
			case (ExpCategory.Foraging):
				foragingLv++;
				foragingLvNext = (int)(foraging.Evaluate(Mathf.Min(foragingLv + 1, maxLv)));
				text += (foragingLv + 1);
				break;
			case (ExpCategory.Weapon):
				weaponLv++;
				weaponLvNext = (int)(weapons.Evaluate(Mathf.Min(weaponLv + 1, maxLv)));
				text += (weaponLv + 1);
				break;
			}
			notify.AddMessage (text);
		}

		void AddLv() {
			level++;
			// Each overall level earns one skill point.
			skillPoints++;
			levelNext = (int)(expLevel.Evaluate(Mathf.Min(level + 1, maxLv)));
			string text = "Reached level " + (level + 1);
			notify.AddMessage (text);
		}

		public void AddWeaponExp(int damage, int enemyLv) {
			// Adds a bonus only for enemies above the skill level: damage 12, enemy 7 and weaponLv
			// 4 give 15.
			int added = damage + Mathf.Max (enemyLv - weaponLv, 0);
			AddExp (ExpCategory.Weapon, added);
		}

		public void AddDefenseExp(int damage, int enemyLv){
			int added = damage + Mathf.Max (enemyLv - defenseLv, 0);
			AddExp (ExpCategory.Defense, added);
		}

		public void AddAbilityExp(int magicConsumed) {
			// Gives ten percent of the magic spent, at least 1, truncated: 25 gives 2.
			int added = (int)Mathf.Max (magicConsumed*.1f, 1f);
			AddExp (ExpCategory.Ability, added);
		}

		public void AddAbilityExp(int damage, int enemyLv) {
			int added = damage + Mathf.Max (enemyLv - abilityLv, 0);
			AddExp (ExpCategory.Ability, added);
		}

		public int AddAlchemyExp(int ingCount) {
			// Gives two per ingredient, and the amount is returned to the caller.
			int added = 2 * ingCount;
			AddExp (ExpCategory.Alchemy, added);
			return added;
		}

		public void AddAlchemyExp(int potionLv, float usePercent) {
			// A lower usePercent gives more experience: level 3 at 0.5 gives 6, with a minimum of
			// 1.
			int added = (int)Mathf.Max (potionLv /usePercent, 1f);
			AddExp (ExpCategory.Alchemy, added);
		}

		public void AddDialogueExp(DialogueCat cat) {
			// Choice and any unlisted kind give 1, and Speech gives 10.
			int added = 1;
			switch (cat) {
			case DialogueCat.Choice:
				added = 1;
                    break;
			case DialogueCat.Speech:
				added = 10;
				break;
			}
			AddExp (ExpCategory.Dialogue, added);
		}

		public void AddDialogueExp(int transactionAmount) {
			// The raw amount, such as a transaction total, is added as it is.
			AddExp (ExpCategory.Dialogue, transactionAmount);
		}

		public void AddForagingExp(ForageCat cat) {
			// Unlisted kinds fall back to 1.
			int added = 1;
			switch (cat) {
			case ForageCat.Destructible:
				added = 1;
                    break;
			case ForageCat.Loot:
				added = 5;
				break;
			case ForageCat.Chest:
				added = 8;
				break;
			case ForageCat.Special:
				added = 13;
				break;
			}
			AddExp (ExpCategory.Foraging, added);
		}

		public void AddForagingExp(int num) {
			AddExp (ExpCategory.Foraging, num);
		}
	}
}
