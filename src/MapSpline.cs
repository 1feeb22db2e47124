using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The route the map wagon follows between two level buttons, as points local to this object from
/// one button to the other. Flip makes Path run from the last point to the first.
/// </summary>
public class MapSpline : MonoBehaviour
{
  public List<Vector3> points = new List<Vector3>();

  public bool Flip { get; set; }

  public MapSplinePath Path => new MapSplinePath(this);
}
