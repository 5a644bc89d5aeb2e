/*
 * Draws straight lines with immediate-mode GUI, so the calls belong in OnGUI. The shorter
 * overloads fill in GUI.contentColor and a width of 1. Every overload ends in the Vector2 version,
 * which rotates the GUI matrix around the start point and stretches a one-pixel texture along the
 * line.
 */
using UnityEngine;

public class Drawing
{
    /// <summary>
    /// Created on first draw and reused by every later call. The visible color comes from the
    /// GUI.color tint set around the draw.
    /// </summary>
    public static Texture2D lineTex;
    public static void DrawLine(Camera cam, Vector3 pointA, Vector3 pointB)
    {
        DrawLine(cam, pointA, pointB, GUI.contentColor, 1.0f);
    }
    public static void DrawLine(Camera cam, Vector3 pointA, Vector3 pointB, Color color)
    {
        DrawLine(cam, pointA, pointB, color, 1.0f);
    }
    public static void DrawLine(Camera cam, Vector3 pointA, Vector3 pointB, float width)
    {
        DrawLine(cam, pointA, pointB, GUI.contentColor, width);
    }
    /// <summary>
    /// Converts world points to screen pixels. Screen y grows upward while GUI y grows downward,
    /// so y is flipped against the screen height.
    /// </summary>
    public static void DrawLine(Camera cam, Vector3 pointA, Vector3 pointB, Color color, float width)
    {
        Vector2 pointAScp = Vector2.zero;
        pointAScp.x = cam.WorldToScreenPoint(pointA).x;
        pointAScp.y = Screen.height - cam.WorldToScreenPoint(pointA).y;

        Vector2 pointBScp = Vector2.zero;
        pointBScp.x = cam.WorldToScreenPoint(pointB).x;
        pointBScp.y = Screen.height - cam.WorldToScreenPoint(pointB).y;

        DrawLine(pointAScp, pointBScp, color, width);
    }

    public static void DrawLine(Rect rect)
    {
        DrawLine(rect, GUI.contentColor, 1.0f);
    }

    public static void DrawLine(Rect rect, Color color)
    {
        DrawLine(rect, color, 1.0f);
    }

    public static void DrawLine(Rect rect, float width)
    {
        DrawLine(rect, GUI.contentColor, width);
    }

    public static void DrawLine(Rect rect, Color color, float width)
    {
        // Draws the rect's diagonal. Example: (10, 20, 30, 40) runs from (10, 20) to (40, 60).
        DrawLine(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width);
    }

    public static void DrawLine(Vector2 pointA, Vector2 pointB)
    {
        DrawLine(pointA, pointB, GUI.contentColor, 1.0f);
    }

    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color)
    {
        DrawLine(pointA, pointB, color, 1.0f);
    }

    public static void DrawLine(Vector2 pointA, Vector2 pointB, float width)
    {
        DrawLine(pointA, pointB, GUI.contentColor, width);
    }

    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width)
    {
        // Truncates to whole pixels, e.g. 12.7 becomes 12.
        pointA.x = (int)pointA.x;
        pointA.y = (int)pointA.y;

        pointB.x = (int)pointB.x;
        pointB.y = (int)pointB.y;

        if (!lineTex)
        {
            lineTex = new Texture2D(1, 1);
        }
        Color savedColor = GUI.color;
        GUI.color = color;
        Matrix4x4 savedMatrix = GUI.matrix;
        // Atan2 gives radians, which are converted to degrees. Example: from (0, 0) to (10, 10)
        // gives 45.
        float angle = Mathf.Atan2(pointB.y - pointA.y, pointB.x - pointA.x) * 180.0f / Mathf.PI;
        float length = (pointA - pointB).magnitude;
        GUIUtility.RotateAroundPivot(angle, pointA);
        // Before rotation the strip starts at pointA and runs along x for the line's length, with
        // width as its thickness downward.
        GUI.DrawTexture(new Rect(pointA.x, pointA.y, length, width), lineTex);
        // Restoring the matrix and color keeps later GUI drawing from being rotated or tinted.
        GUI.matrix = savedMatrix;
        GUI.color = savedColor;
    }

}
