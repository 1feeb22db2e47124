using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The builders of MapLoader, the zone maps and the Shop.
/// </summary>
public static class MapScenes
{
  public static void Register()
  {
  }
}
