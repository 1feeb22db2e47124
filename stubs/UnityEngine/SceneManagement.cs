// Stands in for Unity's engine runtime: scene loading, through scene builders the host registers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
  public struct Scene
  {
    public string name { get; internal set; }

    /// <summary>The live objects without a parent (those kept across loads too).</summary>
    public GameObject[] GetRootGameObjects()
      => Engine.objects.FindAll(g => !g.destroyed && !g.asset && g.transform.parent == null).ToArray();
  }

  public enum LoadSceneMode
  {
    Single,
    Additive,
  }

  public static class SceneManager
  {
    static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
    static string _active = "";
    internal static string pending;

    public static event Action<Scene, LoadSceneMode> sceneLoaded;

    /// <summary>Host side: build makes the scene's objects when the scene loads.</summary>
    public static void Register(string name, Action build) => _builders[name] = build;

    public static Scene GetActiveScene() => new Scene { name = _active };

    /// <summary>Loads at the start of the next frame.</summary>
    public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
    {
      if (_builders.ContainsKey(sceneName)) pending = sceneName;
      else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered");
    }

    internal static void Load()
    {
      _active = pending;
      pending = null;
      Engine.Unload();
      Engine.Build(_builders[_active]);
      if (sceneLoaded == null) return;
      foreach (Action<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
      {
        try
        {
          handler(GetActiveScene(), LoadSceneMode.Single);
        }
        catch (Exception e)
        {
          Debug.LogError(e);
        }
      }
    }

    internal static void Reset()
    {
      _builders.Clear();
      _active = "";
      pending = null;
      sceneLoaded = null;
    }
  }
}
