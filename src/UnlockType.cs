/// <summary>
/// What an unlock pop-up shows.
/// </summary>
public enum UnlockType
{
  Baker,
  Palette,
  Achievement,
  Trinket,
  HiddenLevel,
  Message
}
