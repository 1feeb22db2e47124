using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serves the maps of its data file (database) and the map the user has selected.
/// </summary>
public class MapManager : MonoBehaviour
{
  public TextAsset database;

  public static MapManager Instance { get; private set; }

  /// <summary>
  /// The user's saved selectedMap (the first map when none is saved).
  /// </summary>
  public Map CurrentMap { get { return Get(SD.Load("selectedMap", SteamManager.Username, 0)); } }

  private List<Map> _maps;

  private void Awake()
  {
    Instance = this;
    _maps = MapDatabase.Load(database).Maps;
  }

  /// <summary>
  /// The map with this ID, or null.
  /// </summary>
  public Map Get(int ID)
  {
    return _maps.Find(m => m.ID == ID);
  }

  /// <summary>
  /// The map with this code ("Z1M1"), or null.
  /// </summary>
  public Map Get(string mapID)
  {
    return _maps.Find(m => m.MapID == mapID);
  }

  public Map GetFirstInZone(Zone zone)
  {
    return _maps.Find(m => m.MapID.StartsWith(zone + "M"));
  }

  /// <summary>
  /// The last map on the zone's path; hidden maps are off it.
  /// </summary>
  public Map GetLastInZone(Zone zone)
  {
    return _maps.FindLast(m => m.MapID.StartsWith(zone + "M") && !m.Hidden);
  }

  /// <summary>
  /// Every tea bag the maps ask for: the most the shop sells.
  /// </summary>
  public int TotalTeabags()
  {
    int total = 0;
    foreach (Map m in _maps) { total += m.Teabags; }
    return total;
  }
}
