/*
 * Mirrors the shared ExperienceApi's skill points into this Text, polling every frame and writing
 * the text only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill;

namespace Menu {
	public class SyncSkillPoints : MonoBehaviour {

		private Text txt;
		private ExperienceApi exp;
		private int currentVal;

		private void Awake() {
			exp = GameObjectExt.FindClone("_Shared/ExperienceApi").GetComponent<ExperienceApi>();
			txt = GetComponent<Text>();
		}
		private void Update() {
			// compare old value against new value. Only set if different
			if (currentVal != exp.skillPoints) {
				currentVal = exp.skillPoints;
				txt.text = currentVal.ToString();
			}
		}
	}
}
