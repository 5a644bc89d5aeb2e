/*
 * Stores a burn chance and a damage percentage for an equipment effect, both set from a float
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Equipment
{
	public class EffectBurning : EquipmentEffect {
		public float chancePercent;
		public float damagePercent;
		//Helper description
		[TextArea(2, 10)]
		public string arrayListInstructions = "[0] = chancePercent, [1] = damagePercent";

		/// <summary>
		/// The list needs at least two entries, in this order.
		/// </summary>
		public override void Setup(List<float> vals) {
			chancePercent = vals[0];
			damagePercent = vals[1];
		}
	}
}
