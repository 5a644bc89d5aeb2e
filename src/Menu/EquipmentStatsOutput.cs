using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Equipment;

namespace Menu {
	public class EquipmentStatsOutput : MonoBehaviour {
		[SerializeField]
		private GameObject statPrefab;
		[SerializeField]
		private Color goodHighlight;
		private string hGoodHex;

		void Awake() {
			hGoodHex = ColorToHex(goodHighlight);
		}
		
		/// <summary>
		/// Rebuilds the list from scratch each call, one row per stat index. Both lists are read by
		/// the same index, so nextStats must yield at least as many entries, in the same order, as
		/// currentStats.
		/// </summary>
		public void UpdateStats(Equipment.Stats currentStats, Equipment.Stats nextStats) {
			this.Clear();
			List<Equipment.KeyValue> currentList = currentStats.GetList();
			List<Equipment.KeyValue> nextList = nextStats.GetList();
			for(int i = 0, max = currentList.Count; i < max; i++) {
				// A stat that is zero at both levels gets no row.
				if(nextList[i].val == 0 && currentList[i].val == 0) {
					continue;
				}

				//Clone
				GameObject g = (GameObject)Instantiate(statPrefab);
				//Key
				Text key = g.transform.Find("Key").GetComponent<Text>();
				key.text = currentList[i].key;
				//Value
				Text val = g.transform.Find("Value").GetComponent<Text>();
				//No alteration to value
				if(nextList[i].val - currentList[i].val == 0) {
					val.text = ValToString(nextList[i].val);
				}
				//Updated value differs
				else {
					key.color = goodHighlight;
					val.text = ValToString(currentList[i].val) + " > <color=\"" + hGoodHex + "\">" + ValToString(nextList[i].val) + "</color>";
				}

				g.transform.SetParent(this.transform);
				g.transform.localScale = Vector3.one;
			}
		}

		/// <summary>
		/// Whole numbers print as they are; fractions print as percentages, e.g. 0.25 gives "25%"
		/// and 1.5 gives "150%".
		/// </summary>
		string ValToString(float val) {
			if(val % 1 == 0) {
				return val.ToString();
			}
			else {
				return (val * 100).ToString("0") + "%";
			}
		}

		/// <summary>
		/// Destroy is deferred to the end of the frame, so removing children while iterating the
		/// transform does not skip any.
		/// </summary>
		void Clear() {
			//Remove all children
			foreach(Transform child in this.transform) {
				Destroy(child.gameObject);
			}
		}

		/// <summary>
		/// Alpha is dropped, e.g. (255,128,0) gives "#FF8000".
		/// </summary>
		string ColorToHex(Color32 c) {
			string hex = "#" + c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
			return hex;
		}
	}
}
