/*
 * Maps graph nodes to the link type that reaches them. SetLink overwrites any earlier entry for a
 * node, and asking about an unknown node returns LinkType.Undefined instead of throwing.
 */
using UnityEngine;
using Pathfinding;
using System.Collections.Generic;

namespace Astar {
	public class PathLink {
		public Dictionary<GraphNode, LinkType> links = new Dictionary<GraphNode, LinkType>();

		public void SetLink(GraphNode node, LinkType link) {
			links[node] = link;
		}

		public bool HasLink(GraphNode node) {
			return links.ContainsKey(node);
		}

		public LinkType GetLinkType(GraphNode node) {
			if (!HasLink(node))
				return LinkType.Undefined;
			return links[node];
		}
	}
}
