// Stands in for 2D Toolkit's tk2dUIItem: a button that is pressed and hovered from code only.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
  public event Action OnClick;
  public event Action OnDown;
  public event Action OnUp;
  public event Action OnHoverOver;
  public event Action OnHoverOut;

  /// <summary>
  /// A click also calls this method (any access, no parameters) on the target's components.
  /// </summary>
  public GameObject sendMessageTarget;
  public string SendMessageOnClickMethodName = "";

  private bool _hover;

  /// <summary>
  /// A whole press: down, up and click.
  /// </summary>
  public void SimulateClick()
  {
    OnDown?.Invoke();
    OnUp?.Invoke();
    OnClick?.Invoke();
    if (sendMessageTarget && SendMessageOnClickMethodName.Length > 0)
      foreach (Component c in sendMessageTarget.components.ToArray())
        Engine.Send(c, SendMessageOnClickMethodName);
  }

  /// <summary>
  /// SimulateClick has already let go, so nothing is held.
  /// </summary>
  public void Release()
  {
  }

  public bool HoverOver(tk2dUIItem prevHover)
  {
    if (!_hover)
    {
      _hover = true;
      OnHoverOver?.Invoke();
    }
    return true;
  }

  public void HoverOut(tk2dUIItem currHoverButton)
  {
    if (_hover)
    {
      _hover = false;
      OnHoverOut?.Invoke();
    }
  }
}
