// Stand-in for the A* Pathfinding Project's AstarPath: the scene's pathfinder. It holds the graphs
// its object is given, scans them when asked and applies graph updates at once.
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	public NavGraph[] graphs;

	void Awake()
	{
		active = this;
	}

	void OnDestroy()
	{
		if (active == this) {
			active = null;
		}
	}

	public void Scan()
	{
		foreach (NavGraph graph in graphs) {
			graph.ScanInternal();
		}
	}

	public void UpdateGraphs(GraphUpdateObject ob)
	{
		foreach (NavGraph graph in graphs) {
			graph.UpdateArea(ob);
		}
	}

	// The walkable node nearest to position in the first graph that has one near, or null.
	internal GraphNode GetNearest(Vector3 position)
	{
		foreach (NavGraph graph in graphs) {
			GraphNode node = graph.GetNearest(position);
			if (node != null) {
				return node;
			}
		}
		return null;
	}
}
