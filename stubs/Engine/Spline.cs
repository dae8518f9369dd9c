// Stand-in for the Spline library that turns the runner round the level's corners: MoveOnPath advances
// along a smooth (Catmull-Rom) curve through the points at moveSpeed units a second.
using System;
using UnityEngine;

/// <summary>
/// pathPosition advances by moveSpeed over the summed chord length, capped at 1, and rotation is
/// set at once to the yaw of the curve's heading.
/// </summary>
public static class Spline
{
    public static Vector3 MoveOnPath(Vector3[] pts, Vector3 currentPosition, ref float pathPosition, ref Quaternion rotation, float rotateSpeed, float moveSpeed)
    {
        if (pts.Length < 2) return currentPosition;
        float length = 0f;
        for (int i = 1; i < pts.Length; i++) length += Vector3.Distance(pts[i - 1], pts[i]);
        pathPosition = Math.Min(1f, pathPosition + moveSpeed * Time.deltaTime / Math.Max(length, 0.001f));
        Vector3 position = Interpolate(pts, pathPosition);
        Vector3 ahead = Interpolate(pts, Math.Min(1f, pathPosition + 0.01f)) - Interpolate(pts, Math.Max(0f, pathPosition - 0.01f));
        rotation = Quaternion.Euler(0f, (float)(Math.Atan2(ahead.x, ahead.z) * 180.0 / Math.PI), 0f);
        return position;
    }

    static Vector3 Interpolate(Vector3[] pts, float t)
    {
        int sections = pts.Length - 1;
        int section = Math.Min((int)(t * sections), sections - 1);
        float u = t * sections - section;
        Vector3 a = pts[Math.Max(section - 1, 0)];
        Vector3 b = pts[section];
        Vector3 c = pts[section + 1];
        Vector3 d = pts[Math.Min(section + 2, sections)];
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
    }
}
