using System.Collections.Generic;
using UnityEngine;
using Astar;

namespace Pathfinding {
	public delegate void OnLinkPathDelegate(LinkPath p);

	/// <summary>
	/// A path on the platform map as the points a mover follows, each with the link that leads to
	/// it from the point before: Move between neighbours, else the link of the node it leaves.
	/// </summary>
	public class LinkPath {
		public List<LinkPoint> points = new List<LinkPoint>();
		public bool error;
		OnLinkPathDelegate callback;

		public LinkPath(Seeker seeker, Vector3 start, Vector3 end, OnLinkPathDelegate callback) {
			this.callback = callback;
			seeker.StartPath(start, end, OnPathComplete);
		}

		void OnPathComplete(Path p) {
			error = p.error;
			if (!error) {
				AstarGraphPlatform graph = (AstarGraphPlatform)AstarPath.active.graphs[0];
				for (int k = 0; k < p.path.Count; k++) {
					LinkType type = k == 0 || graph.IsNeighbour(p.path[k - 1], p.path[k]) ? LinkType.Move : graph.links.GetLinkType(p.path[k - 1]);
					points.Add(new LinkPoint(type, (Vector3)p.path[k].position));
				}
			}
			callback(this);
		}
	}
}
