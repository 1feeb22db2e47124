/// <summary>
/// The four directions of a combo, 0 to 3.
/// </summary>
public enum ComboKey
{
  Up,
  Down,
  Left,
  Right
}
