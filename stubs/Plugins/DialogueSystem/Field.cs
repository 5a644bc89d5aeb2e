// Stand-in for the Dialogue System's Field: one titled value of a database asset, kept as text
// and typed for Lua.
using System;

namespace PixelCrushers.DialogueSystem
{
	public enum FieldType
	{
		Text,
		Number,
		Boolean
	}

	[Serializable]
	public class Field
	{
		public string title;
		public string value;
		public FieldType type;

		public Field(string title, string value, FieldType type)
		{
			this.title = title;
			this.value = value;
			this.type = type;
		}
	}
}
