// Replacement for the Ferr2D terrain tool: the terrain's path and its point insertion. Building
// the terrain only draws its mesh, which is the renderer's part, so it does nothing here.
using System.Collections.Generic;
using UnityEngine;

namespace Ferr
{
    public enum PointType { CircleCorner }
}

public class Ferr2DT_PathTerrain : MonoBehaviour
{
    public List<Vector2> PathData = new List<Vector2>();

    // Inserts the point between the two neighbouring path points whose segment lies nearest to it.
    public void AddAutoPoint(Vector2 point, Ferr.PointType type)
    {
        int nearest = 0;
        float nearestDistance = float.MaxValue;
        for (int i = 0; i + 1 < PathData.Count; i++)
        {
            Vector2 a = PathData[i], b = PathData[i + 1];
            float dx = b.x - a.x, dy = b.y - a.y, lengthSquared = dx * dx + dy * dy;
            float t = lengthSquared == 0 ? 0 : Mathf.Clamp(((point.x - a.x) * dx + (point.y - a.y) * dy) / lengthSquared, 0, 1);
            float distance = Vector2.Distance(point, new Vector2(a.x + dx * t, a.y + dy * t));
            if (distance < nearestDistance)
            {
                nearest = i;
                nearestDistance = distance;
            }
        }
        PathData.Insert(nearest + 1, point);
    }

    public void Build(bool fullBuild) { }
}
