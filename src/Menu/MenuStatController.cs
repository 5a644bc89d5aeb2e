/*
 * Refreshes every child MenuStat at once; UpdateStats does nothing before Awake collects them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Menu {
	public class MenuStatController : MonoBehaviour {
		private List<MenuStat> stats;

		private void Awake() {
			stats = GetComponentsInChildren<MenuStat>().ToList();
		}

		public void UpdateStats() {
			if (stats == null) return;
			foreach (MenuStat stat in stats) {
				stat.UpdateStats();
			}
		}
	}
}
