/// <summary>
/// Gamepad buttons; each name is a sprite under ControlIcon/<ControlType>/.
/// </summary>
public enum ButtonType
{
  A,
  B,
  X,
  Y,
  LB,
  RB,
  Start
}
