// Stands in for InControl's PlayerAction: an action bound to keys and gamepad controls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
  public class PlayerAction : OneAxisInputControl
  {
    private readonly List<BindingSource> _bindings = new List<BindingSource>();

    internal PlayerAction(string name)
    {
      Name = name;
      Bindings = _bindings.AsReadOnly();
    }

    public string Name { get; }

    public ReadOnlyCollection<BindingSource> Bindings { get; }

    /// <summary>
    /// Binds the keys one by one (no combos are used).
    /// </summary>
    public void AddDefaultBinding(params Key[] keys)
    {
      foreach (Key key in keys)
      {
        _bindings.Add(new KeyBindingSource(key));
        keyCodes.Add(Enum.Parse<KeyCode>(key.ToString()));
      }
    }

    public void AddDefaultBinding(InputControlType control)
    {
      _bindings.Add(new DeviceBindingSource(control));
    }
  }
}
