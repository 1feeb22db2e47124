// Stands in for InControl's KeyBindingSource: a keyboard key.
namespace InControl
{
  public class KeyBindingSource : BindingSource
  {
    private readonly Key _key;

    public KeyBindingSource(Key key)
    {
      _key = key;
    }

    public override string Name
    {
      get { return _key.ToString(); }
    }
  }
}
