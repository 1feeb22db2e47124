// Stands in for Unity's engine runtime: Component, Behaviour and MonoBehaviour.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
  public class Component : Object
  {
    // Lifecycle state: Awake done, enabled (OnEnable sent), Start done.
    internal bool awoken, on, started;

    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

    public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
  }

  public class Behaviour : Component
  {
  }

  public class MonoBehaviour : Behaviour
  {
    class Repeat
    {
      public MonoBehaviour owner;
      public string method;
      public float next, rate;
    }

    static readonly List<Repeat> repeats = new List<Repeat>();

    /// <summary>Runs the first step at once; the rest follow in the frame loop.</summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
      if (!gameObject.activeInHierarchy || gameObject.asset)
      {
        Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
        return null;
      }
      var c = new Coroutine(this, routine);
      Coroutine.all.Add(c);
      c.Step();
      return c;
    }

    public void StopAllCoroutines() => Coroutine.Stop(this);

    /// <summary>Calls the named method (any access) after time seconds, then every repeatRate seconds, in scaled time.</summary>
    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
      if (repeatRate <= 0) Debug.LogError("Invoke repeat rate has to be larger than 0");
      else repeats.Add(new Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
    }

    public void CancelInvoke(string methodName) => repeats.RemoveAll(r => r.owner == (object)this && r.method == methodName);

    // Times are compared with a margin far below a frame, so float rounding does not cost a frame.
    internal static void RunInvokes()
    {
      repeats.RemoveAll(r => !r.owner);
      foreach (Repeat r in repeats.ToArray())
        while (r.owner && repeats.Contains(r) && Time.time + 1e-4f >= r.next)
        {
          r.next += r.rate;
          Engine.Send(r.owner, r.method);
        }
    }

    internal static void ClearInvokes() => repeats.Clear();
  }
}
