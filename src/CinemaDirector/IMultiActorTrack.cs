using System.Collections.Generic;
using UnityEngine;

namespace CinemaDirector
{
    /// <summary>
    /// Interface describing a track that has multiple Actors.
    /// </summary>
    public interface IMultiActorTrack
    {
        /// <summary>
        /// Gets the collection of Actors that belong to the Track.
        /// </summary>
        List<Transform> Actors { get; }
    }
}
