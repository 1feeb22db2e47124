/// <summary>
/// How fast a customer walks; a higher value is faster.
/// </summary>
public enum Speed
{
  Slow,
  Normal,
  Fast
}
