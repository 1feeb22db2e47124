using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The builder of the Game scene (a level) and the prefabs it hands on.
/// </summary>
public static class GameScene
{
  public static void Register()
  {
  }
}
