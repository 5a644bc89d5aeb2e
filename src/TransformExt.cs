/*
 * Extension that gives the angle from t to target in degrees, from -180 to 180.
 */
using UnityEngine;

public static class TransformExt {
	/*
	Determines angle of target in degrees.
	*/
	public static float AngleInDeg(this Transform t, Transform target) {
		Vector3 vecToEntity = target.position - t.position;
		// The offset is read in target's local axes, not in world axes.
		vecToEntity = target.InverseTransformDirection(vecToEntity);
		float angleInDeg = Mathf.Atan2(vecToEntity.y, vecToEntity.x) * Mathf.Rad2Deg;
		return angleInDeg;
	}
}
