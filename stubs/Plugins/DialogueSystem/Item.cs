// Stand-in for the Dialogue System's Item: an item or quest of a database, an id and its fields,
// read by field title.
using System;
using System.Collections.Generic;

namespace PixelCrushers.DialogueSystem
{
	[Serializable]
	public class Item
	{
		public int id;
		public List<Field> fields = new List<Field>();

		public string Name {
			get { return LookupValue("Name"); }
		}

		public bool IsItem {
			get { return LookupBool("Is Item"); }
		}

		public string LookupValue(string title)
		{
			Field field = fields.Find(f => f.title == title);
			return field != null ? field.value : null;
		}

		public bool LookupBool(string title)
		{
			return string.Equals(LookupValue(title), "true", StringComparison.OrdinalIgnoreCase);
		}

		public int LookupInt(string title)
		{
			int result;
			return int.TryParse(LookupValue(title), out result) ? result : 0;
		}
	}
}
