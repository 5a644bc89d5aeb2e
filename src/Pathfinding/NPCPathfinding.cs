/*
 * LinkPoint pairs a position with a link type. PlatformSeeker takes its required Seeker in Awake
 * and builds a LinkPath from that seeker, the two endpoints and the callback.
 */
using UnityEngine;
using Pathfinding;

namespace Pathfinding
{
	public class LinkPoint {
		public Astar.LinkType type;
		public Vector3 pos;

		public LinkPoint(Astar.LinkType type, Vector3 pos) {
			this.type = type;
			this.pos = pos;
		}
	}

	[RequireComponent (typeof(Seeker))]
	public class PlatformSeeker : MonoBehaviour
	{
		Seeker seeker;

		private void Awake()
		{
			seeker = GetComponent<Seeker>();
		}

		public LinkPath GetPath(Vector3 start, Vector3 end, OnLinkPathDelegate callback)
		{
			return new LinkPath(seeker, start, end, callback);
		}
	}
}
