/*
 * Equipment effect that keeps a defense increment, which Setup reads from the first list entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Equipment {
	public class EffectHarden : EquipmentEffect {
		public float defenseIncrement;
		//Helper description
		[TextArea(2, 10)]
		public string arrayListInstructions = "[0] = defenseIncrement";

		public override void Setup(List<float> vals) {
			defenseIncrement = vals[0];
		}
	}
}
