/// <summary>
/// Wagon decorations and skulls; None (0) keeps the default skull.
/// </summary>
public enum TrinketType
{
  None,
  HornedSkull,
  GemmedSkull,
  FlowerSkull,
  FlameSkull,
  CrazedSkull,
  Flag,
  Lantern,
  Plant,
  Bell
}
