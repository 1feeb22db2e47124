// Stands in for NGUI's EventDelegate: a call of a named method on a behaviour, as a button's inspector sets it.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
  public MonoBehaviour target;
  /// <summary>
  /// A method of the target with no parameters, of any access.
  /// </summary>
  public string methodName;

  public EventDelegate(MonoBehaviour target, string methodName)
  {
    this.target = target;
    this.methodName = methodName;
  }

  /// <summary>
  /// Calls each entry in order; entries whose target is gone are skipped.
  /// </summary>
  public static void Execute(List<EventDelegate> list)
  {
    for (int i = 0; i < list.Count; i++)
      if (list[i].target)
        Engine.Send(list[i].target, list[i].methodName);
  }
}
