/*
 * Declares callback signatures for graph nodes, graphs, paths, scans and scan progress; the node
 * variant named cancelable returns bool, and GetNextTargetDelegate maps a path and current
 * position to an array of points.
 */
using UnityEngine;
using Pathfinding;

namespace Pathfinding {
	public delegate void GraphNodeDelegate(GraphNode node);

	public delegate bool GraphNodeDelegateCancelable(GraphNode node);
}

public delegate void NodeDelegate(GraphNode node);

public delegate void OnGraphDelegate(NavGraph graph);

public delegate void OnPathDelegate(Path p);

public delegate void OnScanDelegate(AstarPath script);

public delegate void OnScanStatus(Progress progress);

public delegate void OnVoidDelegate();

public delegate Vector3[] GetNextTargetDelegate(Path p, Vector3 currentPosition);
