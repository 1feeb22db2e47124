/// <summary>
/// Steam stat names of the progress achievements; invalid means no stat.
/// </summary>
public enum SteamID
{
  invalid,
  STAT_MONIES,
  STAT_BREAD,
  STAT_KOS
}
