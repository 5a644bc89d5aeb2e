using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

namespace Astar {
	/// <summary>
	/// The platform map: a node is walkable where a body fits and solid ground is right under it.
	/// Walkable nodes join their neighbours in the row; ledges that face each other over a gap or a
	/// step join by a jump, and a ledge with none in reach drops to the first ground below it.
	/// A ladder's column is climbed from its foot to the ground beside its top; a stair's boundary
	/// is left out but for its two ends, which it joins.
	/// </summary>
	[Serializable]
	public class AstarGraphPlatform : GridGraph {
		// How far a jump between ledges reaches, in nodes across and up or down.
		const int jumpAcross = 4;
		const int jumpRise = 2;

		[NonSerialized] public PathLink links = new PathLink();
		// The ladders' column nodes, climbed rather than walked; the scene's ladders and stairs.
		[NonSerialized] HashSet<GraphNode> climbed = new HashSet<GraphNode>();
		[NonSerialized] UnityEngine.Object[] ladders, stairs;

		public override void ScanInternal() {
			ladders = UnityEngine.Object.FindObjectsOfType(typeof(LadderSetup));
			stairs = UnityEngine.Object.FindObjectsOfType(typeof(StairsController));
			climbed.Clear();
			base.ScanInternal();
		}

		protected override bool IsWalkable(GraphNode node) {
			bool stands = IsFree(node.position) && !IsFree(node.position - Vector3.up * nodeSize);
			foreach (StairsController stair in stairs) {
				if (stair.GetBoundary().Contains(node.position)) {
					return stands && (node == LeftEnd(stair) || node == RightEnd(stair));
				}
			}
			foreach (LadderSetup ladder in ladders) {
				if (!stands && InColumn(ladder, node)) {
					climbed.Add(node);
					return true;
				}
			}
			return stands;
		}

		// The cell by a ladder's centre, snapped as SnapToGrid snaps it, between its bottom and top.
		bool InColumn(LadderSetup ladder, GraphNode node) {
			Bounds bounds = ladder.collider2D.bounds;
			return Mathf.Abs(node.position.x - SnapToGrid.RoundVector3(bounds.center).x) < nodeSize / 2f
				&& node.position.y >= bounds.min.y && node.position.y <= bounds.max.y;
		}

		// The cells beside a stair's ends, on the ground off each end.
		GraphNode LeftEnd(StairsController stair) {
			return NodeAt(stair.GetLeftStartPoint() + new Vector3(-nodeSize, nodeSize) / 2f);
		}

		GraphNode RightEnd(StairsController stair) {
			return NodeAt(stair.GetRightStartPoint() + new Vector3(nodeSize, nodeSize) / 2f);
		}

		GraphNode NodeAt(Vector3 position) {
			return GetNode(Mathf.FloorToInt((position.x - center.x) / nodeSize + width / 2f), Mathf.FloorToInt((position.y - center.y) / nodeSize + depth / 2f));
		}

		protected override void Connect() {
			List<NodeLedge> ledges = new List<NodeLedge>();
			links = new PathLink();
			foreach (GraphNode node in nodes) {
				node.connections.Clear();
			}
			foreach (LadderSetup ladder in ladders) {
				ConnectLadder(ladder);
			}
			foreach (StairsController stair in stairs) {
				ConnectStairs(stair);
			}
			foreach (GraphNode node in nodes) {
				if (!node.Walkable || climbed.Contains(node)) {
					continue;
				}
				GraphNode left = GetNode(node.gridX - 1, node.gridY);
				GraphNode right = GetNode(node.gridX + 1, node.gridY);
				if (right != null && right.Walkable && !climbed.Contains(right)) {
					Join(node, right);
				}
				// A node on or off a ladder or a stair keeps that link, its one.
				if (links.HasLink(node)) {
					continue;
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

		// Up the column from the foot under it (LadderOn), and off either end (LadderOff): down to
		// the foot, or across to the ground beside the top, level with it or one up, whose way on
		// is LadderOn.
		void ConnectLadder(LadderSetup ladder) {
			GraphNode top = null;
			foreach (GraphNode node in nodes) {
				if (!climbed.Contains(node) || !InColumn(ladder, node)) {
					continue;
				}
				if (top != null) {
					Join(top, node);
				} else {
					links.SetLink(node, LinkType.LadderOff);
					GraphNode foot = GetNode(node.gridX, node.gridY - 1);
					if (foot != null && foot.Walkable && !climbed.Contains(foot)) {
						Join(foot, node);
						links.SetLink(foot, LinkType.LadderOn);
					}
				}
				top = node;
			}
			if (top == null) {
				return;
			}
			links.SetLink(top, LinkType.LadderOff);
			for (int side = -1; side <= 1; side += 2) {
				for (int up = 0; up <= 1; up++) {
					GraphNode ground = GetNode(top.gridX + side, top.gridY + up);
					if (ground != null && ground.Walkable && !climbed.Contains(ground)) {
						Join(top, ground);
						links.SetLink(ground, LinkType.LadderOn);
						break;
					}
				}
			}
		}

		// The stair's low end goes up it (StairOn), its high end down it (StairOff).
		void ConnectStairs(StairsController stair) {
			GraphNode left = LeftEnd(stair);
			GraphNode right = RightEnd(stair);
			if (left == null || right == null || !left.Walkable || !right.Walkable) {
				return;
			}
			Join(left, right);
			links.SetLink(left, left.gridY < right.gridY ? LinkType.StairOn : LinkType.StairOff);
			links.SetLink(right, left.gridY < right.gridY ? LinkType.StairOff : LinkType.StairOn);
		}

		void Join(GraphNode a, GraphNode b) {
			a.connections.Add(b);
			b.connections.Add(a);
		}

		/// <summary>
		/// Next to each other in a row, or in a ladder's column: a walk or a climb, not a link.
		/// </summary>
		public bool IsNeighbour(GraphNode a, GraphNode b) {
			return climbed.Contains(a) == climbed.Contains(b) && Mathf.Abs(a.gridX - b.gridX) + Mathf.Abs(a.gridY - b.gridY) == 1;
		}
	}
}
