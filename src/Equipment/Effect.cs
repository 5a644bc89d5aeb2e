/*
 * Inspector-serializable pairings of an effect with its attribute values: EffectApplied holds
 * fixed floats, while AppliedEffect holds per-level curves that GetAttrAsFloats samples at one
 * level, giving one float per curve in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Equipment {

	[Serializable]
	public class EffectApplied {

		[Tooltip("Must reference at item with an Equipment.Effect component attached")]
		public GameObject effect;
		[Tooltip("Attributes are applied to an effect based on how its setup")]
		public List<float> attributes;
		
	}

	[Serializable]
	public class AppliedEffect {

		[Tooltip("Must reference at item with an Equipment.Effect component attached")]
		public EquipmentEffect effect;
		[Tooltip("Attributes are applied to an effect based on how its setup")]
		public List<AnimationCurve> attributes;

		/// <summary>
		/// The result order follows the curve order, which GetDescription matches to the order of
		/// bracketed tokens in the effect's description.
		/// </summary>
		public List<float> GetAttrAsFloats (int lv) {
			List<float> result = new List<float>();
			foreach (AnimationCurve curve in attributes) {
				result.Add(curve.Evaluate(lv));
			}
			return result;
		}
	}
}
