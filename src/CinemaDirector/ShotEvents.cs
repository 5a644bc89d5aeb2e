/*
 * Declares handler signatures for shot begin and end events, both receiving ShotEventArgs.
 */
namespace CinemaDirector
{
	public delegate void ShotBeginsEventHandler(object sender, ShotEventArgs e);

	public delegate void ShotEndsEventHandler(object sender, ShotEventArgs e);  
}
