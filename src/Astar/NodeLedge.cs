using UnityEngine;
using Pathfinding;

namespace Astar {
	public class NodeLedge {
		public GraphNode node;
		//bool for opposite direction from the ledge
		public bool facingRight;
		public bool facingLeft;
		public Vector3 pos;
		public bool stairs;

		public void SetNode(GraphNode node) {
			this.node = node;
			pos = (Vector3)node.position;
		}

		//checks if two nodeLedges are facing each other
		public static bool IsFacingNode(NodeLedge n1, NodeLedge n2) {
			return (n1.facingLeft && n2.facingRight) || (n1.facingRight && n2.facingLeft);
		}
	}
}
