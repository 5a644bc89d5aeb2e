/*
 * Per-object buoyancy settings and a floating flag, read and set by WaterPressure.
 */
using UnityEngine;

public class WaterFloat : MonoBehaviour {
	public Vector3 floatCenterOffset;
	public bool floating;
	public float floatHeight = 0.225f,
				 waterLevel = 1,
				 damping = 0.05f;
}
