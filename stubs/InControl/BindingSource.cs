// Stands in for InControl's BindingSource: what an action is bound to.
namespace InControl
{
  public abstract class BindingSource
  {
    public abstract string Name { get; }
  }
}
