// Stand-in for Unity's UnityEngine.Matrix4x4: the game only stores and restores GUI.matrix, so
// only identity and the fields GUIUtility.RotateAroundPivot works with are here.
using System;

namespace UnityEngine {

	[Serializable]
	public struct Matrix4x4 {
		public float m00, m10, m30;
		public float m01, m11, m31;
		public float m02, m12, m32;
		public float m03, m13, m33;

		public static Matrix4x4 identity {
			get {
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f;
				m.m11 = 1f;
				m.m33 = 1f;
				return m;
			}
		}
	}
}
