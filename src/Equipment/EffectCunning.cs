/*
 * Equipment effect that keeps one value, read from the first entry of the list passed to Setup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Equipment {
	//Critical hit chance increment
	public class EffectCunning : EquipmentEffect {
		public float criticalIncrement;
		//Helper description
		[TextArea(2, 10)]
		public string arrayListInstructions = "[0] = criticalIncrement";

		/// <summary>
		/// An empty list throws here.
		/// </summary>
		public override void Setup(List<float> vals) {
			criticalIncrement = vals[0];
		}
	}
}
