// Stands in for Unity's engine runtime: the host-side driver (no Unity counterpart) that runs the lifecycle and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
  public static class Engine
  {
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Component> comps = new List<Component>();
    internal static readonly List<Object> doomed = new List<Object>();
    internal static int frameCount;
    static int _building;
    static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

    /// <summary>Set by Application.Quit().</summary>
    public static bool QuitRequested { get; set; }

    /// <summary>One frame of 1/60 s: load, Start, physics, Update, coroutines, invokes, LateUpdate, end of frame, destroy.</summary>
    public static void Frame()
    {
      frameCount++;
      Time.Advance(1f / 60f);
      Input.BeginFrame();
      if (SceneManager.pending != null) SceneManager.Load();
      RunStarts();
      foreach (Component c in comps.ToArray())
        if (c.on && c is Rigidbody2D body) body.Step();
      Broadcast("Update");
      Coroutine.Resume(false);
      MonoBehaviour.RunInvokes();
      Broadcast("LateUpdate");
      Coroutine.Resume(true);
      while (doomed.Count > 0)
      {
        Object o = doomed[0];
        doomed.RemoveAt(0);
        DestroyNow(o, true);
      }
      Sweep();
      Input.EndFrame();
    }

    public static void Run(float seconds)
    {
      int frames = (int)MathF.Ceiling(seconds * 60f);
      for (int i = 0; i < frames; i++) Frame();
    }

    /// <summary>Runs build, then gives the active objects it made Awake and OnEnable, in creation order.</summary>
    public static void Build(Action build)
    {
      _building++;
      try
      {
        build();
      }
      finally
      {
        _building--;
      }
      if (_building == 0)
        foreach (Component c in comps.ToArray()) Refresh(c);
    }

    /// <summary>Takes go and its children out of the live scene, as an asset to Instantiate.</summary>
    public static void MakePrefab(GameObject go)
    {
      go.asset = true;
      foreach (Component c in go.components)
      {
        c.on = false;
        Coroutine.Stop(c);
      }
      foreach (Transform child in go.transform) MakePrefab(child.gameObject);
    }

    /// <summary>Destroys every object (the live ones with OnDisable and OnDestroy) and forgets all engine state.</summary>
    public static void Reset()
    {
      // Live objects first get OnDisable, so that they leave the game's static events.
      foreach (GameObject g in objects.ToArray())
        if (!g.destroyed && !g.asset && g.transform.parent == null) DestroyNow(g, true);
      foreach (GameObject g in objects)
      {
        g.destroyed = true;
        foreach (Component c in g.components) c.destroyed = true;
      }
      objects.Clear();
      comps.Clear();
      doomed.Clear();
      Coroutine.all.Clear();
      MonoBehaviour.ClearInvokes();
      Input.Reset();
      SceneManager.Reset();
      Time.Reset();
      QuitRequested = false;
      frameCount = 0;
      _building = 0;
    }

    #region Lifecycle

    static void RunStarts()
    {
      bool ran = true;
      while (ran)
      {
        ran = false;
        foreach (Component c in comps.ToArray())
          if (c.on && !c.started)
          {
            c.started = ran = true;
            Send(c, "Start");
          }
      }
    }

    /// <summary>Sends a message to the components that were enabled and started when it began.</summary>
    static void Broadcast(string message)
    {
      foreach (Component c in comps.FindAll(c => c.on && c.started))
        if (c.on) Send(c, message);
    }

    /// <summary>Brings the messages of c in line with its object's state: Awake and OnEnable, or OnDisable.</summary>
    internal static void Refresh(Component c)
    {
      if (_building > 0 || c is Transform) return;
      if (Live(c) == c.on) return;
      if (!c.on)
      {
        if (!c.awoken)
        {
          c.awoken = true;
          Send(c, "Awake");
          if (c.on || !Live(c)) return;
        }
        c.on = true;
        Send(c, "OnEnable");
      }
      else
      {
        c.on = false;
        Coroutine.Stop(c);
        Send(c, "OnDisable");
      }
    }

    static bool Live(Component c) => !c.destroyed && !c.gameObject.asset && c.gameObject.activeInHierarchy;

    internal static void RefreshTree(GameObject go)
    {
      if (_building > 0) return;
      foreach (GameObject g in Tree(go))
        foreach (Component c in g.components.ToArray()) Refresh(c);
    }

    static List<GameObject> Tree(GameObject go)
    {
      var list = new List<GameObject> { go };
      for (int i = 0; i < list.Count; i++)
        foreach (Transform child in list[i].transform) list.Add(child.gameObject);
      return list;
    }

    /// <summary>Calls a parameterless method by name (any access, declared here or in a base class); errors are logged.</summary>
    internal static void Send(Component c, string method)
    {
      if (!_methods.TryGetValue((c.GetType(), method), out MethodInfo m))
      {
        for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
          m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
        _methods[(c.GetType(), method)] = m;
      }
      if (m == null) return;
      try
      {
        if (m.Invoke(c, null) is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
      }
      catch (TargetInvocationException e)
      {
        Debug.LogError(e.InnerException);
      }
    }

    #endregion

    #region Destruction

    internal static void DestroyNow(Object o, bool messages)
    {
      if (o.destroyed) return;
      if (o is GameObject go)
      {
        go.transform.SetParentSilently(null);
        List<GameObject> tree = Tree(go);
        foreach (GameObject g in tree)
          foreach (Component c in g.components.ToArray()) Disable(c, messages);
        foreach (GameObject g in tree)
        {
          foreach (Component c in g.components.ToArray()) Kill(c, messages);
          g.destroyed = true;
        }
      }
      else if (o is Component c)
      {
        Disable(c, messages);
        Kill(c, messages);
        c.gameObject.components.Remove(c);
      }
      else o.destroyed = true;
    }

    static void Disable(Component c, bool messages)
    {
      if (!c.on) return;
      c.on = false;
      Coroutine.Stop(c);
      if (messages) Send(c, "OnDisable");
    }

    static void Kill(Component c, bool messages)
    {
      if (c.destroyed) return;
      if (messages && c.awoken) Send(c, "OnDestroy");
      c.destroyed = true;
      Coroutine.Stop(c);
    }

    /// <summary>Destroys, with messages, every live root object not kept by DontDestroyOnLoad.</summary>
    internal static void Unload()
    {
      foreach (GameObject g in objects.ToArray())
        if (!g.destroyed && !g.asset && !g.kept && g.transform.parent == null) DestroyNow(g, true);
      Sweep();
    }

    static void Sweep()
    {
      comps.RemoveAll(c => c.destroyed);
      objects.RemoveAll(g => g.destroyed);
    }

    #endregion
  }
}
