// Stands in for Steamworks.NET's SteamUserStats: achievements and stats are kept in memory for the run.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
  /// <summary>
  /// Any achievement or stat name is accepted here, unlike Steam, whose calls return false for a
  /// name the game does not define.
  /// </summary>
  public static class SteamUserStats
  {
    private static readonly HashSet<string> _achievements = new HashSet<string>();
    private static readonly Dictionary<string, int> _stats = new Dictionary<string, int>();

    public static bool GetAchievement(string pchName, out bool pbAchieved)
    {
      pbAchieved = _achievements.Contains(pchName);
      return true;
    }

    public static bool SetAchievement(string pchName)
    {
      _achievements.Add(pchName);
      Debug.Log("[Steam] Achievement set: " + pchName);
      return true;
    }

    public static bool SetStat(string pchName, int nData)
    {
      _stats[pchName] = nData;
      return true;
    }

    public static bool StoreStats()
    {
      return true;
    }
  }
}
