// Stand-in for Cinema Director's TimelineTrack: a track of items (its child objects) that it fires
// as the cutscene's time passes their times. Global events go on this track.
using System.Collections.Generic;
using UnityEngine;

namespace CinemaDirector
{
	public class TimelineTrack : MonoBehaviour
	{
		private HashSet<TimelineItem> triggered = new HashSet<TimelineItem>();
		private HashSet<TimelineItem> ended = new HashSet<TimelineItem>();

		internal TimelineItem[] GetItems()
		{
			List<TimelineItem> items = new List<TimelineItem>();
			foreach (Transform child in transform) {
				items.AddRange(child.GetComponents<TimelineItem>());
			}
			return items.ToArray();
		}

		internal void Initialize()
		{
			triggered.Clear();
			ended.Clear();
		}

		internal void UpdateTrack(float time)
		{
			GameObject actor = ActorObject();
			foreach (TimelineItem item in GetItems()) {
				if (!triggered.Contains(item) && item.Firetime <= time) {
					triggered.Add(item);
					CinemaGlobalEvent globalEvent = item as CinemaGlobalEvent;
					if (globalEvent != null) {
						globalEvent.Trigger();
					}
					CinemaActorAction action = item as CinemaActorAction;
					if (action != null && actor != null) {
						action.Trigger(actor);
					}
				}
				CinemaActorAction running = item as CinemaActorAction;
				if (running != null && triggered.Contains(item) && !ended.Contains(item) && running.EndTime <= time) {
					ended.Add(item);
					if (actor != null) {
						running.End(actor);
					}
				}
			}
		}

		// Actions still running when the cutscene ends get their End.
		internal void Stop()
		{
			GameObject actor = ActorObject();
			foreach (TimelineItem item in GetItems()) {
				CinemaActorAction action = item as CinemaActorAction;
				if (action != null && triggered.Contains(item) && !ended.Contains(item)) {
					ended.Add(item);
					if (actor != null) {
						action.End(actor);
					}
				}
			}
		}

		GameObject ActorObject()
		{
			IActorTrack actorTrack = this as IActorTrack;
			return actorTrack != null && actorTrack.Actor != null ? actorTrack.Actor.gameObject : null;
		}
	}
}
