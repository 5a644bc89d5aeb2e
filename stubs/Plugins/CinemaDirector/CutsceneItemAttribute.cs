// Stand-in for Cinema Director's CutsceneItemAttribute: marks an item class with the category, label
// and genres the editor offers it under; nothing here reads them.
using System;

namespace CinemaDirector
{
	[AttributeUsage(AttributeTargets.Class)]
	public class CutsceneItemAttribute : Attribute
	{
		public CutsceneItemAttribute(string category, string label, params CutsceneItemGenre[] genres)
		{
		}
	}
}
