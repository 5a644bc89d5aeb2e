/*
 * Equipment effect that subtracts a fixed amount, taken from the list's first entry, from the
 * death cost.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Equipment {
	//Reduces the death cost
	public class EffectStillStanding : EquipmentEffect {
		public float deathCostReduction;
		//Helper description
		[TextArea(2, 10)]
		public string arrayListInstructions = "[0] = deathCostReduction";

		public override void Setup(List<float> vals) {
			deathCostReduction = vals[0];
		}

		public override Stats ModifyStats(Stats stats) {
			// No floor is applied, so the result can go negative.
			stats.deathCost -= deathCostReduction;
			return stats;
		}
	}
}
