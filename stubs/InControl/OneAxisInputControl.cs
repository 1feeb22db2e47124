// Stands in for InControl's OneAxisInputControl: its state is read from the bound keys of UnityEngine.Input.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
  public class OneAxisInputControl
  {
    internal readonly List<KeyCode> keyCodes = new List<KeyCode>();

    /// <summary>
    /// Kept for analog controls, which never move here.
    /// </summary>
    public float StateThreshold { get; set; }

    public bool WasPressed
    {
      get { return keyCodes.Exists(Input.GetKeyDown); }
    }

    public bool WasReleased
    {
      get { return keyCodes.Exists(Input.GetKeyUp); }
    }
  }
}
