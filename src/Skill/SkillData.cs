/*
 * Holds one skill's inspector-set data: display text, category, unlocked state, prerequisite
 * skills, a flat stat bonus and one stat with a multiplier value.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Skill {
	public class SkillData : MonoBehaviour {
		public string title;
		public SkillCategory category;
		[TextArea (2, 10)]
		public string description;
		[Tooltip("If the skill has been purchased and therefore taken into considering for usage")]
		public bool unlocked;
		[Tooltip("One of these skills must be unlocked to choose this item")]
		public List<SkillData> requirements;
		
		public Equipment.Stats addStats;
		public Equipment.StatType multiplyStat;
		public float multiplyValue;
	}
}
