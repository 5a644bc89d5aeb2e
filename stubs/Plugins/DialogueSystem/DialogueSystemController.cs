// Stand-in for the Dialogue System's DialogueSystemController: the scene's dialogue manager; it
// merges added databases into its master database and the Lua environment.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
	public class DialogueSystemController : MonoBehaviour
	{
		private DialogueDatabase masterDatabase;

		public DialogueDatabase MasterDatabase {
			get {
				if (masterDatabase == null) {
					masterDatabase = new DialogueDatabase();
				}
				return masterDatabase;
			}
		}

		// An item with an id already in the master database replaces it; Lua keeps values it has.
		public void AddDatabase(DialogueDatabase database)
		{
			foreach (Item item in database.items) {
				int index = MasterDatabase.items.FindIndex(i => i.id == item.id);
				if (index >= 0) {
					MasterDatabase.items[index] = item;
				} else {
					MasterDatabase.items.Add(item);
				}
				Lua.AddItem(item);
			}
		}

		public void UseDialogueUI(GameObject gameObject)
		{
		}
	}
}
