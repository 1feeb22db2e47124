/// <summary>
/// The five zones of the map, 0 to 4; the names prefix the map IDs (Z1M1).
/// </summary>
public enum Zone
{
  Z1,
  Z2,
  Z3,
  Z4,
  Z5
}
