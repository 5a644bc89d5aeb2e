using UnityEngine;

namespace Pathfinding {
	/// <summary>
	/// Sets the walkability of the map's nodes inside this object's collider, so a gate that opens
	/// or closes changes the map without a new scan.
	/// </summary>
	public class GraphUpdateScene2d : MonoBehaviour {
		public bool setWalkability;

		public void Apply() {
			GraphUpdateObject ob = new GraphUpdateObject(collider2D.bounds);
			ob.modifyWalkability = true;
			ob.setWalkability = setWalkability;
			AstarPath.active.UpdateGraphs(ob);
		}
	}
}
