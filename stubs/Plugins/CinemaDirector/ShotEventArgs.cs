// Stand-in for Cinema Director's ShotEventArgs: the arguments of a shot event.
using System;

namespace CinemaDirector
{
	public class ShotEventArgs : EventArgs
	{
	}
}
