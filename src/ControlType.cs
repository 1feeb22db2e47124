/// <summary>
/// The control types picked at first start, 0 to 2.
/// </summary>
public enum ControlType
{
  Keyboard,
  Xbox,
  PlayStation
}
