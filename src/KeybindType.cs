/// <summary>
/// Which key set a button prompt reads its binding from.
/// </summary>
public enum KeybindType
{
  UIKey,
  PlayerKey
}
