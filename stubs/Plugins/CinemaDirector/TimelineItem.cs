// Stand-in for Cinema Director's TimelineItem: an item on a track, fired at its firetime.
using UnityEngine;

namespace CinemaDirector
{
	public abstract class TimelineItem : MonoBehaviour
	{
		[SerializeField]
		protected float firetime;

		public float Firetime {
			get { return firetime; }
			set { firetime = value; }
		}

		public TimelineTrack TimelineTrack {
			get { return transform.parent != null ? transform.parent.GetComponent<TimelineTrack>() : null; }
		}
	}
}
