// Stands in for Steamworks.NET's CSteamID.
namespace Steamworks
{
  public struct CSteamID
  {
    public ulong m_SteamID;

    public CSteamID(ulong id)
    {
      m_SteamID = id;
    }

    public override string ToString()
    {
      return m_SteamID.ToString();
    }
  }
}
