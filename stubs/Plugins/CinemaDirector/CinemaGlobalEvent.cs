// Stand-in for Cinema Director's CinemaGlobalEvent: an item that fires once at its firetime.
namespace CinemaDirector
{
	public abstract class CinemaGlobalEvent : TimelineItem
	{
		public abstract void Trigger();

		public virtual void Reverse()
		{
		}
	}
}
