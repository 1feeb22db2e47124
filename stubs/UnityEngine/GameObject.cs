// Stands in for Unity's engine runtime: GameObject, a named, activatable holder of components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public class GameObject : Object
  {
    internal readonly List<Component> components = new List<Component>();
    internal bool asset;
    internal bool kept;
    bool _active = true;

    public GameObject(string name)
    {
      this.name = name;
      transform = new Transform();
      Attach(transform);
      Engine.objects.Add(this);
    }

    public Transform transform { get; }

    public bool activeSelf { get => _active; internal set => _active = value; }

    /// <summary>Active itself and under active parents.</summary>
    public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
      if (_active == value) return;
      _active = value;
      // Inside Engine.Build, OnEnable and OnDisable wait until the build ends, unlike Unity, which
      // sends them during SetActive.
      Engine.RefreshTree(this);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    /// <summary>
    /// Adds first what the type requires (RequireComponent) and this object does not hold yet.
    /// </summary>
    public Component AddComponent(Type componentType)
    {
      foreach (RequireComponent need in componentType.GetCustomAttributes(typeof(RequireComponent), true))
        if (!components.Exists(need.type.IsInstanceOfType))
          AddComponent(need.type);
      var c = (Component)Activator.CreateInstance(componentType, true);
      Attach(c);
      // Inside Engine.Build, Awake and OnEnable wait until the build ends, unlike Unity, which
      // sends them here during AddComponent on an active object.
      Engine.Refresh(c);
      return c;
    }

    internal void Attach(Component c)
    {
      c.gameObject = this;
      components.Add(c);
      if (!(c is Transform)) Engine.comps.Add(c);
    }

    /// <summary>The first active object with this name.</summary>
    public static GameObject Find(string name)
      => Engine.objects.Find(g => !g.destroyed && !g.asset && g.name == name && g.activeInHierarchy);

    public T GetComponent<T>()
    {
      foreach (Component c in components)
        if (c is T t) return t;
      return default;
    }

    internal T GetComponentInChildren<T>()
    {
      T[] all = GetComponentsInChildren<T>();
      return all.Length > 0 ? all[0] : default;
    }

    internal T GetComponentInParent<T>()
    {
      for (Transform t = transform; t != null; t = t.parent)
      {
        T c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default;
        if (c != null) return c;
      }
      return default;
    }

    /// <summary>Depth first, this object included.</summary>
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
      var list = new List<T>();
      Collect(this, includeInactive, list);
      return list.ToArray();
    }

    static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
    {
      if (!includeInactive && !g.activeInHierarchy) return;
      foreach (Component c in g.components)
        if (c is T t) list.Add(t);
      foreach (Transform child in g.transform)
        Collect(child.gameObject, includeInactive, list);
    }
  }
}
