/*
 * Display data for one quest, with UpdatePriority turning its status into a sort key.
 */
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.Jalronia {
	public class QuestItem {

		public string name;
		public bool sidequest;
		public QuestState status;
		public int statusPriority;
		public List<QuestTask> tasks;
		public int collectCount;
		public int collectTotal;

		public string description;
		public string messageSuccess;
		public string messageFailure;

		public void UpdatePriority() {
			// Active gives 0 and Success or Failure give 1, so active quests come first in an
			// ascending sort; any other state leaves the previous value.
			switch(status) {
				case QuestState.Active: 
					statusPriority = 0; break;
				case QuestState.Success:
				case QuestState.Failure:
					statusPriority = 1; break;
				default:
					break;
			}
		}
		
	}
	
}
