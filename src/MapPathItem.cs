/*
 * Groups a MapLevelButton with a MapSpline and a flip flag, all set in the constructor.
 */
using UnityEngine;

public class MapPathItem
{
    public MapLevelButton level;
    public MapSpline spline;
    public bool flip;

    public MapPathItem(MapLevelButton level, MapSpline spline, bool flip)
    {
        this.level = level;
        this.spline = spline;
        this.flip = flip;
    }
}
