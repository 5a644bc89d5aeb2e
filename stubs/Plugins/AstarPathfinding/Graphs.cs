// Stand-in for the A* Pathfinding Project's graphs: NavGraph, GridGraph and their nodes, and the
// GraphUpdateObject that changes an area of them. A grid graph lays its nodes out in the XY plane,
// width × depth cells of nodeSize about center, and scans them from the 2D colliders of its mask.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public class GraphNode
	{
		public Vector3 position;
		public bool Walkable;
		public List<GraphNode> connections = new List<GraphNode>();
		// The node's cell in its grid.
		public int gridX;
		public int gridY;
	}

	public struct Progress
	{
	}

	[Serializable]
	public abstract class NavGraph
	{
		public abstract void ScanInternal();

		// The walkable node nearest to position, or null when none is near.
		public abstract GraphNode GetNearest(Vector3 position);

		public abstract void UpdateArea(GraphUpdateObject o);
	}

	[Serializable]
	public class GridGraph : NavGraph
	{
		public int width;
		public int depth;
		public float nodeSize = 1f;
		public Vector3 center;
		public LayerMask mask;
		// A cell is free when no collider of the mask comes within this part of nodeSize of its centre.
		public float collisionRadius = 0.4f;
		[NonSerialized] public GraphNode[] nodes;

		// Lays out width × depth new nodes, none walkable until a scan.
		public void UpdateSizeFromWidthDepth()
		{
			nodes = new GraphNode[width * depth];
			for (int y = 0; y < depth; y++) {
				for (int x = 0; x < width; x++) {
					GraphNode node = new GraphNode();
					node.gridX = x;
					node.gridY = y;
					node.position = center + new Vector3((x + 0.5f - width / 2f) * nodeSize, (y + 0.5f - depth / 2f) * nodeSize, 0f);
					nodes[y * width + x] = node;
				}
			}
		}

		public GraphNode GetNode(int x, int y)
		{
			return x >= 0 && x < width && y >= 0 && y < depth ? nodes[y * width + x] : null;
		}

		public override void ScanInternal()
		{
			if (nodes == null || nodes.Length != width * depth) {
				UpdateSizeFromWidthDepth();
			}
			foreach (GraphNode node in nodes) {
				node.Walkable = IsWalkable(node);
			}
			Connect();
		}

		protected bool IsFree(Vector3 position)
		{
			return Physics2D.OverlapCircle(position, collisionRadius * nodeSize, mask) == null;
		}

		protected virtual bool IsWalkable(GraphNode node)
		{
			return IsFree(node.position);
		}

		// Joins each walkable node to its walkable neighbours across and up and down.
		protected virtual void Connect()
		{
			foreach (GraphNode node in nodes) {
				node.connections.Clear();
				if (!node.Walkable) {
					continue;
				}
				foreach (GraphNode next in new GraphNode[] {
					GetNode(node.gridX - 1, node.gridY), GetNode(node.gridX + 1, node.gridY),
					GetNode(node.gridX, node.gridY - 1), GetNode(node.gridX, node.gridY + 1) }) {
					if (next != null && next.Walkable) {
						node.connections.Add(next);
					}
				}
			}
		}

		// The nearest walkable node within one nodeSize of position.
		public override GraphNode GetNearest(Vector3 position)
		{
			if (nodes == null) {
				return null;
			}
			int cx = Mathf.FloorToInt((position.x - center.x) / nodeSize + width / 2f);
			int cy = Mathf.FloorToInt((position.y - center.y) / nodeSize + depth / 2f);
			GraphNode best = null;
			float nearest = nodeSize;
			for (int y = cy - 1; y <= cy + 1; y++) {
				for (int x = cx - 1; x <= cx + 1; x++) {
					GraphNode node = GetNode(x, y);
					Vector2 offset = node != null ? node.position - position : Vector3.zero;
					if (node != null && node.Walkable && offset.magnitude <= nearest) {
						nearest = offset.magnitude;
						best = node;
					}
				}
			}
			return best;
		}

		// The nodes inside the update's bounds take its walkability, then the graph joins again.
		public override void UpdateArea(GraphUpdateObject o)
		{
			if (nodes == null) {
				return;
			}
			foreach (GraphNode node in nodes) {
				Vector3 p = node.position;
				if (o.modifyWalkability && p.x >= o.bounds.min.x && p.x <= o.bounds.max.x && p.y >= o.bounds.min.y && p.y <= o.bounds.max.y) {
					node.Walkable = o.setWalkability;
				}
			}
			Connect();
		}
	}

	public class GraphUpdateObject
	{
		public Bounds bounds;
		public bool modifyWalkability;
		public bool setWalkability;

		public GraphUpdateObject(Bounds b)
		{
			bounds = b;
		}
	}
}
