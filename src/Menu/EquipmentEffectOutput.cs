/*
 * Rebuilds a column of text rows for an equipment item's effects. It destroys the old rows, then
 * adds one textPrefab row per effect. Each row holds the bold display name and a description built
 * from the attribute values at both levels, with numbers in the highlight color.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Menu
{
	public class EquipmentEffectOutput : MonoBehaviour
	{
		[SerializeField] GameObject textPrefab;
		[SerializeField] Color numberHighlight;

		string highlightHex;

		void Awake()
		{
			// Converted once here, so changing numberHighlight later has no effect.
			highlightHex = ColorToHex(numberHighlight);
		}

		/// <summary>
		/// Each effect line shows its values at currentLv and nextLv side by side, and the numbers are
		/// highlighted in highlightHex.
		/// </summary>
		public void UpdateEffects(List<Equipment.AppliedEffect> effects, int currentLv, int nextLv)
		{
			Clear();

			foreach(var effect in effects)
			{
				GameObject clone = (GameObject)Instantiate(textPrefab);

				string desc = effect.effect.GetDescription(effect.GetAttrAsFloats(currentLv), effect.GetAttrAsFloats(nextLv), highlightHex);
				clone.GetComponent<Text>().text = "<b>" + effect.effect.displayName + ":</b> " + desc;

				clone.transform.SetParent(transform);
				// SetParent keeps the world transform by default, so the scale is reset to 1 under
				// the new parent.
				clone.transform.localScale = Vector3.one;
			}
		}

		void Clear()
		{
			foreach(Transform child in transform)
			{
				// Destroy takes effect at the end of the frame, so old rows still exist while the
				// new ones are added.
				Destroy(child.gameObject);
			}
		}

		string ColorToHex(Color32 c)
	    {  
	        // The Color converts to Color32, giving 0–255 channels; alpha is dropped. Example:
	        // (255, 128, 0) gives "#FF8000".
	        string hex = "#" + c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");  
	        return hex;  
	    }
	}
}
