using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A level of the map data file. ID is (zone - 1) * 12 + (m - 1) for MapID "Z(zone)M(m)". The
/// results (bread sold and taken, monies, unlock) are read from the user's save data.
/// </summary>
public class Map
{
  [XmlAttribute] public int ID;
  [XmlAttribute] public string MapID;
  [XmlAttribute] public string Name;
  /// <summary>
  /// The MapID that must reach RequiredRating (and a perfect, if RequiresPerfect) first; none if empty.
  /// </summary>
  [XmlAttribute] public string RequiredMap;
  [XmlAttribute] public int RequiredRating;
  [XmlAttribute] public bool RequiresPerfect;
  [XmlAttribute] public bool Hidden;
  /// <summary>
  /// Tea bags the user must own to unlock it; 0 = never locked.
  /// </summary>
  [XmlAttribute] public int Teabags;
  [XmlAttribute] public float SpawnTick = 1;
  /// <summary>
  /// The customers in spawn order, each Tick seconds after the one before.
  /// </summary>
  [XmlAttribute] public List<EnemyType> Spawns = new List<EnemyType>();
  [XmlAttribute] public float Tick;
  [XmlAttribute] public string BossPrefab;
  [XmlAttribute] public int BossID = -1;
  [XmlAttribute] public string Background;
  [XmlAttribute] public bool Clouds;
  [XmlAttribute] public int MinCloud;
  [XmlAttribute] public int MaxCloud;
  [XmlAttribute] public MapMusicType Music;
  [XmlAttribute] public float BakingTime;
  [XmlAttribute] public int BakingKeys;

  /// <summary>
  /// Built afresh at each read, so a game that changes its spawns' ticks leaves the map's data
  /// alone.
  /// </summary>
  [XmlIgnore]
  public List<EnemySpawn> SpawnOrder
  {
    get
    {
      List<EnemySpawn> spawns = new List<EnemySpawn>();
      foreach (EnemyType type in Spawns) { spawns.Add(new EnemySpawn(type, Tick)); }
      return spawns;
    }
  }

  public int BreadSold { get { return SD.Load(MapID + "_BreadSold", SteamManager.Username, 0); } }
  public int BreadTaken { get { return SD.Load(MapID + "_BreadTaken", SteamManager.Username, 0); } }
  public int Monies { get { return SD.Load(MapID + "_Monies", SteamManager.Username, 0); } }
  public int Rating { get { return RatingFor(BreadSold, Spawns.Count); } }
  public bool isPerfect { get { return BreadSold == Spawns.Count && BreadTaken == Spawns.Count; } }
  public bool isLocked { get { return Teabags > 0 && !SD.Load(MapID + "_Unlocked", SteamManager.Username, false); } }

  /// <summary>
  /// Unlocks the map for good; the tea bags are only a threshold and are kept.
  /// </summary>
  public void Unlock()
  {
    SD.Save(MapID + "_Unlocked", true, SteamManager.Username);
  }

  /// <summary>
  /// Stars for a run that sold breadSold of total breads: 3 for all, 2 for two thirds, 1 for a
  /// third, else 0 (failed).
  /// </summary>
  public static int RatingFor(int breadSold, int total)
  {
    return breadSold >= total ? 3 : breadSold * 3 >= total * 2 ? 2 : breadSold * 3 >= total ? 1 : 0;
  }
}
