/*
 * Skill menu panel. It shows the hovered skill's title and description, an unlock button, and the
 * level of the visible tree. ShowSkillTree switches which tree under "Wrapper" is active.
 * UnlockSkill marks the selected skill unlocked in ExperienceApi and refreshes every node so the
 * display matches.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill;

namespace Menu {
    public class SkillManager : MonoBehaviour {
        [SerializeField]
        private Text title, description;
        [SerializeField]
        private GameObject unlock;
        [SerializeField]
        private Text filterTitle, skillLvOutput;

        private SkillData currentSkill;
        private ExperienceApi exp;
        private SkillNode[] children;

        private void Awake() {
            // Clears the texts and hides the unlock button until a node is hovered; ExperienceApi
            // is not needed for this.
            SetDetails(null, false);

            exp = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<ExperienceApi>();
            // includeInactive is true so nodes in hidden trees are refreshed on unlock as well.
            children = GetComponentsInChildren<SkillNode>(true);

            UpdateSkillLv("Weapon");
        }

        public void ShowSkillTree(GameObject tree) {
            // Hides every child of "Wrapper", then shows the requested tree, whose name also
            // selects the level below.
            foreach (Transform skillTree in transform.Find("Wrapper")) {
                skillTree.gameObject.SetActive(false);
            }
            tree.SetActive(true);

            filterTitle.text = tree.name;
            UpdateSkillLv(tree.name);
        }

        private void UpdateSkillLv(string name) {
            // Levels are stored from zero and shown from one: weaponLv 0 shows "1". An unmatched
            // tree name leaves the text unchanged.
            switch (name) {
                case("Weapon"): skillLvOutput.text = (exp.weaponLv + 1).ToString();
                    break;
                case("Alchemy"): skillLvOutput.text = (exp.alchemyLv + 1).ToString();
                    break;
                case("Speech"): skillLvOutput.text = (exp.dialogueLv + 1).ToString();
                    break;
                case("Abilities"): skillLvOutput.text = (exp.abilityLv + 1).ToString();
                    break;
                case("Scavenger"): skillLvOutput.text = (exp.foragingLv + 1).ToString();
                    break;
                case("Defense"): skillLvOutput.text = (exp.defenseLv + 1).ToString();
                    break;
            }
        }

        public void SetDetails(SkillData skill, bool available) {
            title.text = skill == null ? string.Empty : skill.title;
            description.text = skill == null ? string.Empty : skill.description;
            unlock.SetActive(available);
            currentSkill = skill;
        }

        /// <summary>
        /// Needs a skill chosen through SetDetails first; currentSkill is used without a null
        /// check.
        /// </summary>
        public void UnlockSkill() {
            // Unlocking will alter what is displayed so reflect changes by updating here
            exp.SetSkill(currentSkill.name, true);
            foreach (SkillNode node in children) {
                node.RefreshNode();
            }

            // Keeps the details shown but hides the unlock button for the skill just unlocked.
            SetDetails(currentSkill, false);
        }
    }
}
