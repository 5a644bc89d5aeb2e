/*
 * Hides its own GameObject once the player has no skill points, checking on Awake and every frame.
 * Nothing here reactivates it.
 */
using UnityEngine;
using Skill;

namespace Menu {
    public class SkillPointNotification : MonoBehaviour {
        private ExperienceApi exp;

        private void Awake() {
            exp = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<ExperienceApi>();

            if (exp.skillPoints == 0) {
                gameObject.SetActive(false);
            }
        }

        private void Update() {
            if (exp.skillPoints == 0) {
                gameObject.SetActive(false);
            }
        }
    }
}
