// Stand-in for Cinema Director's CutsceneItemAttribute: the category, label and genre under which
// an item class is offered.
using System;

namespace CinemaDirector
{
	[AttributeUsage(AttributeTargets.Class)]
	public class CutsceneItemAttribute : Attribute
	{
		public string Category;
		public string Label;
		public CutsceneItemGenre[] Genres;

		public CutsceneItemAttribute(string category, string label, params CutsceneItemGenre[] genres)
		{
			Category = category;
			Label = label;
			Genres = genres;
		}
	}
}
