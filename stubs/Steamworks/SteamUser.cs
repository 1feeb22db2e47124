// Stands in for Steamworks.NET's SteamUser.
namespace Steamworks
{
  public static class SteamUser
  {
    /// <summary>
    /// An individual account ID made from the persona name, the same on every run.
    /// </summary>
    public static CSteamID GetSteamID()
    {
      uint hash = 2166136261;
      foreach (char c in SteamFriends.GetPersonaName() ?? "")
        hash = (hash ^ c) * 16777619;
      return new CSteamID(76561197960265728UL + hash);
    }
  }
}
