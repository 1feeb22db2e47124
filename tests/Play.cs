using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through the host as a player would: typed keys, waits, and what the screen and the
/// log show.
/// </summary>
public class Play : IDisposable
{
  public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
  readonly StringWriter _log = new StringWriter();
  readonly TextWriter _out = Console.Out;

  public Play()
  {
    Console.SetOut(_log);
  }

  /// <summary>
  /// Starts the game, as the program does, on this test's save folder.
  /// </summary>
  public Play Boot()
  {
    Host.Boot(SaveDir);
    return this;
  }

  /// <summary>
  /// Runs host commands: key names, "wait SECONDS".
  /// </summary>
  public Play Do(params string[] commands)
  {
    foreach (string command in commands)
      Host.Command(command);
    return this;
  }

  public string Scene => SceneManager.GetActiveScene().name;

  public string Screen => Host.Screen();

  public string Log => _log.ToString();

  public void Dispose()
  {
    Console.SetOut(_out);
    Engine.Reset();
    if (Directory.Exists(SaveDir))
      Directory.Delete(SaveDir, true);
  }
}
