// Stand-in for Cinema Director's ActorItemTrack: a track of actor actions whose actor is the one of
// the ActorTrackGroup it sits in.
using UnityEngine;

namespace CinemaDirector
{
	public class ActorItemTrack : TimelineTrack, IActorTrack
	{
		public Transform Actor {
			get {
				ActorTrackGroup group = transform.parent != null ? transform.parent.GetComponent<ActorTrackGroup>() : null;
				return group != null ? group.Actor : null;
			}
		}
	}
}
