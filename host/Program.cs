using System;
using System.IO;

/// <summary>
/// The start: boots the game and feeds it one command a line from standard input.
/// </summary>
public static class Program
{
  public static void Main()
  {
    Host.Boot(Environment.GetEnvironmentVariable("SAVE_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "save"));
    string line;
    while ((line = Console.ReadLine()) != null && Host.Command(line))
    {
    }
  }
}
