/*
 * Base for equipment effects whose description text holds bracketed tokens to be filled with
 * numbers; subclasses override Setup to take attribute values and ModifyStats to change stats.
 * ExtractFromString pulls the tokens out in order, and each GetDescription overload fills them
 * from the effect's fields, from a value list, or from a current and next pair.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Equipment {
	public class EquipmentEffect : MonoBehaviour {

		public string displayName;
		[TextArea(3,10)]
		public string description;

		public virtual void Setup (List<float> vals) {}

		public virtual string GetDescription() {
			string displayText = description;
			List<string> displayTokens = ExtractFromString(displayText, "[", "]");
			foreach(string token in displayTokens) {
				if(!displayText.Contains("[" + token + "]")) { continue; }
				// Each token must name a public float field on the concrete type, because the
				// value is unboxed as float.
				float fieldVal = (float)this.GetType().GetField(token).GetValue(this);
				displayText = displayText.Replace ("[" + token + "]", fieldVal.ToString("0.00"));
			}
			return displayText;
		}

		public string GetDescription(List<float> vals) {
			string displayText = description;
			List<string> displayTokens = ExtractFromString(displayText, "[", "]");
			for(int i = 0, iLen = displayTokens.Count; i < iLen; i++){
				string token = displayTokens[i];
				// Replace swaps every copy of a token, so a repeated token is skipped here but
				// still uses up its index. For "Deals [dmg] over [dur]s" and vals 5, 2.5 the
				// result is "Deals 5.00 over 2.50s".
				if(!displayText.Contains("[" + token + "]")) { continue; }
				displayText = displayText.Replace ("[" + token + "]", vals[i].ToString("0.00"));
			}
			return displayText;
		}

		public string GetDescription(List<float> currentVals, List<float> nextVals, string highlightHex) {
			string displayText = description;
			List<string> displayTokens = ExtractFromString(displayText, "[", "]");
			for(int i = 0, iLen = displayTokens.Count; i < iLen; i++){
				string token = displayTokens[i];
				// Builds rich text such as (5.00 > <color="HEX">7.00</color>), which shows the
				// next value in the highlight colour.
				string displayVal = currentVals[i].ToString("0.00") + " > <color=\"" + highlightHex + "\">" + nextVals[i].ToString("0.00") + "</color>";
				displayText = displayText.Replace ("[" + token + "]", "(" + displayVal + ")");
			}
			return displayText;
		}

		public virtual Stats ModifyStats (Stats stats) {
			return stats;
		}

		private static List<string> ExtractFromString(string text, string start, string end)
		{
			List<string> matched = new List<string>();
			
			int startIndex = 0, endIndex = 0;
			bool breakRecursion = false;
			
			// Each pass takes the text between the first start marker and the first end marker,
			// then drops everything through that end marker, so "a [x] b [y]" yields x and then y.
			while (!breakRecursion)
			{
				startIndex = text.IndexOf(start);
				endIndex = text.IndexOf(end);
				if (startIndex != -1 && endIndex != -1)
				{
					matched.Add(text.Substring(startIndex + start.Length,
					                           endIndex  - startIndex - start.Length));
					text = text.Substring(endIndex + end.Length);
				}
				else { breakRecursion = true; }
			}
			return matched; 
		}
	}
}
