// Stand-in for the A* Pathfinding Project's Seeker and Path: an A* search over the graphs' node
// connections between the walkable nodes nearest to the start and the end, done at once.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public class Path
	{
		public List<GraphNode> path = new List<GraphNode>();
		public bool error;
	}

	public class Seeker : MonoBehaviour
	{
		// Finds the path, hands it to callback, then returns it; error when an end has no node
		// near or no way joins them.
		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			Path p = new Path();
			GraphNode from = AstarPath.active != null ? AstarPath.active.GetNearest(start) : null;
			GraphNode to = AstarPath.active != null ? AstarPath.active.GetNearest(end) : null;
			p.error = from == null || to == null || !Search(from, to, p.path);
			if (callback != null) {
				callback(p);
			}
			return p;
		}

		// Cost and estimate are distances between node positions.
		static bool Search(GraphNode from, GraphNode to, List<GraphNode> path)
		{
			Dictionary<GraphNode, float> cost = new Dictionary<GraphNode, float>();
			Dictionary<GraphNode, GraphNode> parent = new Dictionary<GraphNode, GraphNode>();
			HashSet<GraphNode> closed = new HashSet<GraphNode>();
			PriorityQueue<GraphNode, float> open = new PriorityQueue<GraphNode, float>();
			cost[from] = 0f;
			open.Enqueue(from, Vector3.Distance(from.position, to.position));
			GraphNode node;
			float estimate;
			while (open.TryDequeue(out node, out estimate)) {
				if (node == to) {
					for (; node != from; node = parent[node]) {
						path.Add(node);
					}
					path.Add(from);
					path.Reverse();
					return true;
				}
				if (!closed.Add(node)) {
					continue;
				}
				foreach (GraphNode next in node.connections) {
					float g = cost[node] + Vector3.Distance(node.position, next.position);
					float known;
					if (!cost.TryGetValue(next, out known) || g < known) {
						cost[next] = g;
						parent[next] = node;
						open.Enqueue(next, g + Vector3.Distance(next.position, to.position));
					}
				}
			}
			return false;
		}
	}
}
