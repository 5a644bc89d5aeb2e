// Stand-in for Unity's immediate-mode GUI: nothing is drawn and no control is ever clicked; the
// colour and matrix state is kept as the drawing code sets and restores it.
using System;

namespace UnityEngine
{
	public static class GUI
	{
		public static Color color = Color.white;
		public static Color contentColor = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void BeginGroup(Rect position)
		{
		}

		public static void EndGroup()
		{
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
		}

		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
		}
	}

	[Serializable]
	public class GUIStyle
	{
	}

	public static class GUIUtility
	{
		// GUI.matrix is turned by the angle (degrees) about the pivot, before what it already does.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			float cos = (float)Math.Cos(angle * Mathf.Deg2Rad);
			float sin = (float)Math.Sin(angle * Mathf.Deg2Rad);
			float tx = pivotPoint.x - cos * pivotPoint.x + sin * pivotPoint.y;
			float ty = pivotPoint.y - sin * pivotPoint.x - cos * pivotPoint.y;
			Matrix4x4 b = GUI.matrix;
			Matrix4x4 m = b;
			m.m00 = cos * b.m00 - sin * b.m10 + tx * b.m30;
			m.m01 = cos * b.m01 - sin * b.m11 + tx * b.m31;
			m.m02 = cos * b.m02 - sin * b.m12 + tx * b.m32;
			m.m03 = cos * b.m03 - sin * b.m13 + tx * b.m33;
			m.m10 = sin * b.m00 + cos * b.m10 + ty * b.m30;
			m.m11 = sin * b.m01 + cos * b.m11 + ty * b.m31;
			m.m12 = sin * b.m02 + cos * b.m12 + ty * b.m32;
			m.m13 = sin * b.m03 + cos * b.m13 + ty * b.m33;
			GUI.matrix = m;
		}
	}
}
