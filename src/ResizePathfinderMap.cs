/*
 * Resizes the first pathfinding graph to match this object's BoxCollider2D and then rescans it.
 */
using UnityEngine;

public class ResizePathfinderMap : MonoBehaviour
{
	void Start ()
	{
        var graph = ((Astar.AstarGraphPlatform)AstarPath.active.graphs[0]);
        var col = GetComponent<BoxCollider2D>();
        
        // Collider size is truncated to whole nodes, so a width of 20.7 becomes 20.
        graph.width = (int)col.size.x;
        graph.depth = (int)col.size.y;
        graph.center.x = graph.width * graph.nodeSize / 2f;
        graph.center.y = graph.depth * graph.nodeSize / 2f;
        graph.center.z = 0;
        // With a size of 20 by 10, a node size of 1 and a bounds minimum of (-5.3, 2.7), the
        // center becomes (10 - 6, 5 + 2) = (4, 7).
        graph.center.x += Mathf.FloorToInt(col.bounds.min.x);
        graph.center.y += Mathf.FloorToInt(col.bounds.min.y);
        graph.UpdateSizeFromWidthDepth();
        
        AstarPath.active.Scan();
	}
}
