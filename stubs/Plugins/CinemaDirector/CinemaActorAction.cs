// Stand-in for Cinema Director's CinemaActorAction: an item with a span that its track starts on
// the actor at its firetime and ends at firetime + duration.
using System.Collections.Generic;
using UnityEngine;

namespace CinemaDirector
{
	public abstract class CinemaActorAction : TimelineItem
	{
		[SerializeField]
		protected float duration;

		public float Duration {
			get { return duration; }
			set { duration = value; }
		}

		public float EndTime {
			get { return firetime + duration; }
		}

		public abstract void Trigger(GameObject actor);

		public abstract void End(GameObject actor);

		public virtual void ReverseTrigger(GameObject actor)
		{
		}

		public virtual void ReverseEnd(GameObject actor)
		{
		}

		public List<Transform> GetActors()
		{
			List<Transform> actors = new List<Transform>();
			IActorTrack single = TimelineTrack as IActorTrack;
			if (single != null && single.Actor != null) {
				actors.Add(single.Actor);
			}
			return actors;
		}
	}
}
