using UnityEngine;

public class Bezier : MonoBehaviour {

    /// <summary>
    /// 30 segments give 31 points, both ends included.
    /// </summary>
    const int segments = 30;

    // The attack path on the globe: a quadratic curve from start to end, raised above the earth by the distance between them
    // (its top is as high as the half circle the missile flies).
    public void SetPositions(Vector3 start, Vector3 end, float dist)
    {
        // Pushed out from the world origin; for opposite start and end the midpoint is zero,
        // normalized gives zero and the line runs straight.
        Vector3 control = (start + end) * 0.5f + ((start + end) * 0.5f).normalized * dist;
        Vector3[] points = new Vector3[segments + 1];
        for (int i = 0; i <= segments; i++)
        {
            float t = (float)i / segments;
            points[i] = (1 - t) * (1 - t) * start + 2 * (1 - t) * t * control + t * t * end;
        }
        LineRenderer line = GetComponent<LineRenderer>();
        line.positionCount = points.Length;
        line.SetPositions(points);
    }
}
