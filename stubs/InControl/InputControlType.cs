// Stands in for InControl's InputControlType enum: the gamepad controls that src/ binds.
namespace InControl
{
  public enum InputControlType
  {
    LeftStickUp,
    LeftStickDown,
    LeftStickLeft,
    LeftStickRight,
    DPadUp,
    DPadDown,
    DPadLeft,
    DPadRight,
    LeftBumper,
    RightBumper,
    Action1,
    Action2,
    Action3,
    Action4,
    Start
  }
}
