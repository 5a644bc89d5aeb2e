/*
 * Sets a slider once on Awake to span the current level: min is the curve at level (0 at level 0),
 * max is the curve at level + 1, and value is the current exp.
 */
using Skill;
using UnityEngine;
using UnityEngine.UI;

namespace Menu {
    public class SyncSliderToExperience : MonoBehaviour {
        private void Awake() {
            var slider = GetComponent<Slider>();
            var exp    = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<ExperienceApi>();

            slider.minValue = exp.level == 0 ? 0 : exp.expLevel.Evaluate(exp.level);
            slider.maxValue = exp.expLevel.Evaluate(exp.level + 1);

            slider.value = exp.exp;
        }
    }
}
