// Stand-in for Cinema Director's ActorTrackGroup: the track group whose tracks act on one actor.
using UnityEngine;

namespace CinemaDirector
{
	public class ActorTrackGroup : MonoBehaviour
	{
		[SerializeField]
		private Transform actor;

		public Transform Actor {
			get { return actor; }
			set { actor = value; }
		}
	}
}
