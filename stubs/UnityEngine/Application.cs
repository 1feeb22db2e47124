// Stands in for Unity's engine runtime: Application.
namespace UnityEngine
{
  public static class Application
  {
    /// <summary>Where save files go; the host sets it.</summary>
    public static string persistentDataPath { get; set; } = "";

    public static bool isEditor => false;

    public static string version => "1.0";

    /// <summary>Ends the host's loop (Engine.QuitRequested).</summary>
    public static void Quit() => Engine.QuitRequested = true;

    public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
  }
}
