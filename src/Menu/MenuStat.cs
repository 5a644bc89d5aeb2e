/*
 * Displays one field of the player's current stats in the child Value text, chosen by the name of
 * the statType value.
 */
using System;
using Equipment;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Menu {
	public class MenuStat : MonoBehaviour {
		private StatsPlayer stats;
		[SerializeField] private StatType statType;
		private Text valueOutput;

		private void Awake() {
			stats = GameObject.FindGameObjectWithTag("Player").GetComponent<StatsPlayer>();
			valueOutput = transform.Find("Value").GetComponent<Text>();
			UpdateStats();
		}

		public void UpdateStats() {
			//http://stackoverflow.com/questions/14507147/can-you-use-a-string-value-to-pick-a-field-in-a-c-sharp-class
			Type type = typeof(Equipment.Stats);
			// The enum name must match a public field of Equipment.Stats.
			System.Reflection.FieldInfo info = type.GetField(statType.ToString());
			var value = info.GetValue(stats.currentStats);
			// Float fields are formatted as whole percentages, e.g. 0.25 as 25%; other types use
			// ToString.
			if (value.GetType() == typeof(float))
				valueOutput.text = string.Format("{0:P0}", value);
			else
				valueOutput.text = value.ToString();
		}
	}
}
