using UnityEngine;

namespace CinemaDirector
{
	/// <summary>
	/// Interface describing a track that has a single Actor.
	/// </summary>
	public interface IActorTrack
	{
		/// <summary>
		/// Gets the actor of the Track.
		/// </summary>
		Transform Actor { get; }
	}
}
