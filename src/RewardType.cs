/// <summary>
/// What an achievement reward gives.
/// </summary>
public enum RewardType
{
  Monies,
  Palette,
  Baker,
  Trinket
}
