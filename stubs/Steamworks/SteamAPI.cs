// Stands in for Steamworks.NET's SteamAPI: the client is always there and signs in the machine's user.
using System;

namespace Steamworks
{
  public static class SteamAPI
  {
    /// <summary>
    /// Signs in Environment.UserName as the persona; always succeeds.
    /// </summary>
    public static bool Init()
    {
      SteamFriends.persona = Environment.UserName;
      return true;
    }

    public static void RunCallbacks()
    {
    }

    public static void Shutdown()
    {
    }
  }
}
