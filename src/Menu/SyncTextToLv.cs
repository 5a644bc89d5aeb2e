/*
 * Writes the player's level into a Text once on Awake, shown from one: level 0 displays "1".
 */
using Skill;
using UnityEngine;
using UnityEngine.UI;

namespace Menu {
    public class SyncTextToLv : MonoBehaviour {
        private void Awake() {
            var txt = GetComponent<Text>();
            var exp = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<ExperienceApi>();

            txt.text = (exp.level + 1).ToString();
        }
    }
}
