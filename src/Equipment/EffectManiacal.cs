/*
 * Equipment effect that scales ability power and magic by two multipliers given to Setup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Equipment
{
	public class EffectManiacal : EquipmentEffect {
		public float apMult;
		public float magicMult;
		//Helper description
		[TextArea(2, 10)]
		public string arrayListInstructions = "[0] = apMult, [1] magicMult";
		
		public override void Setup(List<float> vals) {
			apMult = vals[0];
			magicMult = vals[1];
		}

		/// <summary>
		/// Each product is cast to int, dropping the fraction: abilityPower 15 with apMult 1.5
		/// gives 22.
		/// </summary>
		public override Stats ModifyStats(Stats stats) {
			stats.abilityPower = (int)(stats.abilityPower * apMult);
			stats.magic = (int)(stats.magic * magicMult);
			return stats;
		}
	}
}
