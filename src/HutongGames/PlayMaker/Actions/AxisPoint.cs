/*
 * Names the three spatial axes x, y and z.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public enum AxisPoint { x, y, z}
}
