// Stands in for InControl's PlayerActionSet: a named set of actions.
using System.Collections.Generic;

namespace InControl
{
  public abstract class PlayerActionSet
  {
    private readonly List<PlayerAction> _actions = new List<PlayerAction>();

    protected PlayerActionSet()
    {
    }

    protected PlayerAction CreatePlayerAction(string name)
    {
      PlayerAction action = new PlayerAction(name);
      _actions.Add(action);
      return action;
    }

    /// <summary>
    /// The first action with this name, or null.
    /// </summary>
    public PlayerAction GetPlayerActionByName(string actionName)
    {
      return _actions.Find(a => a.Name == actionName);
    }
  }
}
