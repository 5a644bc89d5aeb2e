// Stand-in for the Dialogue System's DialogueDatabase: the asset that holds the items and quests.
using System.Collections.Generic;

namespace PixelCrushers.DialogueSystem
{
	public class DialogueDatabase : UnityEngine.Object
	{
		public List<Item> items = new List<Item>();
	}
}
