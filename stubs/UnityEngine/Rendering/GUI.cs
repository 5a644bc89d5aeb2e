// Stand-in for Unity's immediate-mode GUI: nothing is drawn. Each frame's OnGUI pass records the
// boxes and buttons it lays out, in screen space (groups move what is inside them), and a button
// under a point that the host clicked returns true in the next pass. Textures are not recorded; the
// colour and matrix state is kept as the drawing code sets and restores it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static Color color = Color.white;
		public static Color contentColor = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		// What the last pass drew, in order.
		public static readonly List<Drawn> drawn = new List<Drawn>();
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 origin;
		static Vector2? click;

		public class Drawn
		{
			public string control;
			public Rect position;
			public string text;
			public GUIStyle style;
		}

		// A mouse click at that point of the screen, taken by the next pass.
		public static void Click(Vector2 point)
		{
			click = point;
		}

		internal static void BeginPass()
		{
			drawn.Clear();
			groups.Clear();
			origin = Vector2.zero;
		}

		internal static void EndPass()
		{
			click = null;
		}

		static Rect Draw(string control, Rect position, string text, GUIStyle style)
		{
			Rect onScreen = new Rect(origin.x + position.x, origin.y + position.y, position.width, position.height);
			drawn.Add(new Drawn { control = control, position = onScreen, text = text, style = style });
			return onScreen;
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(origin);
			origin = new Vector2(origin.x + position.x, origin.y + position.y);
		}

		public static void EndGroup()
		{
			origin = groups.Pop();
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Draw("Box", position, text, style);
		}

		public static bool Button(Rect position, string text)
		{
			Rect r = Draw("Button", position, text, null);
			if (click == null || click.Value.x < r.x || click.Value.x >= r.x + r.width || click.Value.y < r.y || click.Value.y >= r.y + r.height) {
				return false;
			}
			click = null;
			return true;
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
