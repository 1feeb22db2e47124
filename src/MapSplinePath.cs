using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks a MapSpline's points in straight stretches of equal share.
/// </summary>
public class MapSplinePath
{
  private readonly MapSpline _spline;

  public MapSplinePath(MapSpline spline)
  {
    _spline = spline;
  }

  /// <summary>
  /// The point at t (0 to 1, clamped; reversed when the spline is flipped), local to the spline.
  /// </summary>
  public Vector3 Interpolate(float t)
  {
    List<Vector3> points = _spline.points;
    float f = Mathf.Clamp(_spline.Flip ? 1 - t : t, 0, 1) * (points.Count - 1);
    int i = Mathf.Clamp(Mathf.FloorToInt(f), 0, points.Count - 2);

    return Vector3.Lerp(points[i], points[i + 1], f - i);
  }

  public Vector3 ToWorldPosition(Vector3 point)
  {
    return _spline.transform.position + point;
  }
}
