using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

namespace Astar {
	/// <summary>
	/// The platform map: a node is walkable where a body fits and solid ground is right under it.
	/// Walkable nodes join their neighbours in the row; ledges that face each other over a gap or a
	/// step join by a jump, and a ledge with none in reach drops to the first ground below it.
	/// </summary>
	[Serializable]
	public class AstarGraphPlatform : GridGraph {
		// How far a jump between ledges reaches, in nodes across and up or down.
		const int jumpAcross = 4;
		const int jumpRise = 2;

		[NonSerialized] public List<NodeLedge> ledges = new List<NodeLedge>();
		[NonSerialized] public PathLink links = new PathLink();

		protected override bool IsWalkable(GraphNode node) {
			return IsFree(node.position) && !IsFree(node.position - Vector3.up * nodeSize);
		}

		protected override void Connect() {
			ledges.Clear();
			links = new PathLink();
			foreach (GraphNode node in nodes) {
				node.connections.Clear();
			}
			foreach (GraphNode node in nodes) {
				if (!node.Walkable) {
					continue;
				}
				GraphNode left = GetNode(node.gridX - 1, node.gridY);
				GraphNode right = GetNode(node.gridX + 1, node.gridY);
				if (right != null && right.Walkable) {
					Join(node, right);
				}
				// The open side of a ledge is the side it would leave by.
				if ((left != null && !left.Walkable) || (right != null && !right.Walkable)) {
					NodeLedge ledge = new NodeLedge();
					ledge.SetNode(node);
					ledge.facingLeft = left != null && !left.Walkable;
					ledge.facingRight = right != null && !right.Walkable;
					ledges.Add(ledge);
				}
			}

			HashSet<NodeLedge> linkedRight = new HashSet<NodeLedge>();
			HashSet<NodeLedge> linkedLeft = new HashSet<NodeLedge>();
			foreach (NodeLedge a in ledges) {
				foreach (NodeLedge b in ledges) {
					if (a.facingRight && b.facingLeft && a.pos.x < b.pos.x && InReach(a, b)) {
						Join(a.node, b.node);
						links.SetLink(a.node, b.pos.y >= a.pos.y ? LinkType.Jump : LinkType.Runoff);
						links.SetLink(b.node, a.pos.y >= b.pos.y ? LinkType.Jump : LinkType.Runoff);
						linkedRight.Add(a);
						linkedLeft.Add(b);
					}
				}
			}
			foreach (NodeLedge ledge in ledges) {
				if (ledge.facingRight && !linkedRight.Contains(ledge)) {
					Fall(ledge.node, 1);
				}
				if (ledge.facingLeft && !linkedLeft.Contains(ledge)) {
					Fall(ledge.node, -1);
				}
			}
		}

		// Across and up or down within a jump, with room above both for the arc between them.
		bool InReach(NodeLedge a, NodeLedge b) {
			Vector3 up = Vector3.up * nodeSize;
			return b.pos.x - a.pos.x <= jumpAcross * nodeSize && Mathf.Abs(b.pos.y - a.pos.y) <= jumpRise * nodeSize
				&& Physics2D.Linecast(a.pos + up, b.pos + up, mask).collider == null;
		}

		// Off the open side and down through free cells to the first walkable node, one way.
		void Fall(GraphNode from, int side) {
			for (int y = from.gridY; y >= 0; y--) {
				GraphNode node = GetNode(from.gridX + side, y);
				if (node.Walkable) {
					from.connections.Add(node);
					links.SetLink(from, LinkType.Fall);
					return;
				}
				if (!IsFree(node.position)) {
					return;
				}
			}
		}

		void Join(GraphNode a, GraphNode b) {
			a.connections.Add(b);
			b.connections.Add(a);
		}

		/// <summary>
		/// Next to each other in a row or a column: a walk, not a link.
		/// </summary>
		public bool IsNeighbour(GraphNode a, GraphNode b) {
			return Mathf.Abs(a.gridX - b.gridX) + Mathf.Abs(a.gridY - b.gridY) == 1;
		}
	}
}
