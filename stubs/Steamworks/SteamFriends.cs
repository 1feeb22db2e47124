// Stands in for Steamworks.NET's SteamFriends.
namespace Steamworks
{
  public static class SteamFriends
  {
    // Set by SteamAPI.Init.
    internal static string persona;

    public static string GetPersonaName()
    {
      return persona;
    }
  }
}
