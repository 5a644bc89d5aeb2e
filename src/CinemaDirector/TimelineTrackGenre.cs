namespace CinemaDirector
{
	/// <summary>
	/// Determines the Genre of a TimelineTrack.
	/// </summary>
	public enum TimelineTrackGenre
	{
		/// <summary>
		/// Track is on a GlobalTimeline.
		/// </summary>
		GlobalTrack,
		/// <summary>
		/// Track is on an ActorTimeline.
		/// </summary>
		ActorTrack,
		/// <summary>
		/// Track is on an ActorTimeline.
		/// </summary>
		MultiActorTrack,
		/// <summary>
		/// For special Character Control Tracks. A CharacterAnimationTrack, for example. Will not exist in GlobalTimelines or ActorTimelines.
		/// </summary>
		CharacterTrack
	}
}
