/*
 * Plain data for one quest task: its name and current quest state.
 */
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.Jalronia {
	public class QuestTask {

		public string name;
		public QuestState status;

	}
	
}
