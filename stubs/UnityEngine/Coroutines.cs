// Stands in for Unity's engine runtime: coroutines and the instructions they yield.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
  public class YieldInstruction
  {
  }

  /// <summary>Waits in scaled time.</summary>
  public class WaitForSeconds : YieldInstruction
  {
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
      this.seconds = seconds;
    }
  }

  public class WaitForEndOfFrame : YieldInstruction
  {
  }

  /// <summary>
  /// A running IEnumerator. It waits on what it yields: null or any other object (one frame), WaitForSeconds,
  /// WaitForEndOfFrame, or a Coroutine or IEnumerator (until that one ends; then it goes on at once).
  /// </summary>
  public sealed class Coroutine : YieldInstruction
  {
    internal static readonly List<Coroutine> all = new List<Coroutine>();

    readonly MonoBehaviour _owner;
    readonly IEnumerator _routine;
    Coroutine _waiter;
    object _wait;
    int _frame;
    float _until;
    bool _done;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
      _owner = owner;
      _routine = routine;
    }

    internal void Step()
    {
      try
      {
        if (!_routine.MoveNext())
        {
          Finish();
          return;
        }
      }
      catch (Exception e)
      {
        Debug.LogError(e);
        Finish();
        return;
      }
      _frame = Engine.frameCount;
      _wait = _routine.Current;
      if (_wait is IEnumerator nested) _wait = _owner.StartCoroutine(nested);
      if (_wait is Coroutine child)
      {
        if (child._done) _wait = null;
        else child._waiter = this;
      }
      else if (_wait is WaitForSeconds w) _until = Time.time + w.seconds;
    }

    void Finish()
    {
      _done = true;
      all.Remove(this);
      if (_waiter != null && !_waiter._done) _waiter.Step();
    }

    /// <summary>Resumes the coroutines due now: the end-of-frame ones, or all the others.</summary>
    internal static void Resume(bool endOfFrame)
    {
      List<Coroutine> due = all.FindAll(c => endOfFrame ? c._wait is WaitForEndOfFrame : c.Due());
      foreach (Coroutine c in due)
        if (!c._done) c.Step();
    }

    // Waits end with a margin far below a frame, so float rounding does not cost a frame.
    bool Due()
    {
      if (_wait is WaitForEndOfFrame || _wait is Coroutine child && !child._done) return false;
      return _frame < Engine.frameCount && (!(_wait is WaitForSeconds) || Time.time + 1e-4f >= _until);
    }

    internal static void Stop(Component owner)
    {
      foreach (Coroutine c in all)
        if ((object)c._owner == owner) c._done = true;
      all.RemoveAll(c => c._done);
    }
  }
}
