using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: the objects that outlive scenes, the scenes' builders, and the commands.
/// </summary>
public static class Host
{
  /// <summary>
  /// Starts the game afresh, saving under saveDir: the first scene loads on the first frame.
  /// </summary>
  public static void Boot(string saveDir)
  {
    Engine.Reset();
    Directory.CreateDirectory(saveDir);
    Application.persistentDataPath = saveDir;
    SceneManager.sceneLoaded += (scene, mode) => Debug.Log("[Scene] " + scene.name);
    Scenes.Register();
    Engine.Build(Managers.Create);
    SceneManager.LoadScene("Splash");
    Engine.Frame();
  }

  /// <summary>
  /// Runs one command; false once the game has quit.
  /// </summary>
  public static bool Command(string line)
  {
    string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
      return true;
    if (words[0] == "quit")
      return false;
    if (words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
      Engine.Run(seconds);
    else if (words[0] == "screen")
      Console.Write(Screen());
    else if (Enum.TryParse(words[0], out KeyCode key))
    {
      // Pressed for one frame, then released for a moment, as a player types.
      Input.Press(key);
      Engine.Frame();
      Engine.Run(0.1f);
    }
    else
      Console.WriteLine("Unknown command: " + line);
    return !Engine.QuitRequested;
  }

  /// <summary>
  /// The active scene's name, the texts it shows, the sprites and clips its code chose (in brackets,
  /// marked when drawn faded) and the selected navigator.
  /// </summary>
  public static string Screen()
  {
    var text = new StringBuilder("== " + SceneManager.GetActiveScene().name + "\n");
    foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
    {
      foreach (tk2dTextMesh mesh in root.GetComponentsInChildren<tk2dTextMesh>())
        if (!string.IsNullOrEmpty(mesh.text))
          text.Append("  " + mesh.name + ": " + mesh.text + "\n");
      foreach (tk2dBaseSprite sprite in root.GetComponentsInChildren<tk2dBaseSprite>())
        if (sprite.SpriteName != null)
          text.Append("  " + sprite.name + ": [" + sprite.SpriteName + "]" + (sprite.color.a < 1 ? " faded" : "") + "\n");
      foreach (tk2dSpriteAnimator animator in root.GetComponentsInChildren<tk2dSpriteAnimator>())
        if (animator.CurrentClip != null && animator.CurrentClip.name != animator.DefaultClip)
          text.Append("  " + animator.name + ": [" + animator.CurrentClip.name + "]\n");
      foreach (UINavigator nav in root.GetComponentsInChildren<UINavigator>())
        if (nav.isSelected)
          text.Append("  > " + nav.name + "\n");
    }
    return text.ToString();
  }
}
