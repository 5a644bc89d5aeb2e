// Stand-in for Cinema Director's CutsceneEventArgs: the arguments of a cutscene event.
using System;

namespace CinemaDirector
{
	public class CutsceneEventArgs : EventArgs
	{
	}
}
