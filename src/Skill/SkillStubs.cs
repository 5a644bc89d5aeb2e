/*
 * On Awake, seeds the ExperienceApi on this object from a list of skills, setting each one
 * unlocked or locked. Each unlocked entry also adds one skill point, so three unlocked stubs add
 * 3.
 */
using UnityEngine;
using System.Collections.Generic;
using Skill;

namespace Skill {
    [System.Serializable]
    public class Stub {
        public SkillData skill;
        public bool unlocked = true;
    }

    public class SkillStubs : MonoBehaviour {
        [SerializeField]
        private List<Stub> skills;

        private ExperienceApi exp;

        private void Awake() {
            exp = GetComponent<ExperienceApi>();
            foreach (Stub data in skills) {
                if (data.unlocked) {
                    exp.skillPoints++;
                }
                exp.SetSkill(data.skill.name, data.unlocked);
            }
        }
    }
}
