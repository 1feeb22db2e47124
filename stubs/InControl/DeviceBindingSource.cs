// Stands in for InControl's DeviceBindingSource: a gamepad control, which never fires here.
namespace InControl
{
  public class DeviceBindingSource : BindingSource
  {
    private readonly InputControlType _control;

    public DeviceBindingSource(InputControlType control)
    {
      _control = control;
    }

    public override string Name
    {
      get { return _control.ToString(); }
    }
  }
}
