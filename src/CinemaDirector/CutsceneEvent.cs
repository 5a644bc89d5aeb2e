/*
 * Declares the cutscene event handler signature, taking a sender and CutsceneEventArgs.
 */
namespace CinemaDirector
{
	public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);
}
