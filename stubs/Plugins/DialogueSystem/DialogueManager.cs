// Stand-in for the Dialogue System's DialogueManager: static access to the scene's
// DialogueSystemController.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
	public static class DialogueManager
	{
		private static DialogueSystemController instance;

		public static DialogueSystemController Instance {
			get {
				if (instance == null) {
					instance = Object.FindObjectOfType<DialogueSystemController>();
				}
				return instance;
			}
		}

		public static void AddDatabase(DialogueDatabase database)
		{
			Instance.AddDatabase(database);
		}

		public static void UseDialogueUI(GameObject gameObject)
		{
			Instance.UseDialogueUI(gameObject);
		}
	}
}
