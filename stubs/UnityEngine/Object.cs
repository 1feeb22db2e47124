// Stands in for Unity's engine runtime: UnityEngine.Object, the base of every engine object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
  public class Object
  {
    internal bool destroyed;

    public virtual string name { get; set; }

    /// <summary>False for null and for destroyed objects, as in Unity.</summary>
    public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null) && !exists.destroyed;

    public static bool operator ==(Object x, Object y)
    {
      bool xNull = !x, yNull = !y;
      return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
    }

    public static bool operator !=(Object x, Object y) => !(x == y);

    public static T Instantiate<T>(T original, Transform parent) where T : Object
      => Clone(original, parent, false, default, default);

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
      => Clone(original, null, true, position, rotation);

    /// <summary>Destroys a GameObject (with its children) or a component at the end of the frame.</summary>
    public static void Destroy(Object obj)
    {
      if (obj) Engine.doomed.Add(obj);
    }

    /// <summary>Keeps the root GameObject of target across scene loads.</summary>
    public static void DontDestroyOnLoad(Object target)
    {
      // Unlike Unity, which only warns when given an object that has a parent, this stub walks up
      // to the root and keeps that.
      Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
      while (t.parent != null) t = t.parent;
      t.gameObject.kept = true;
    }

    #region Cloning

    static T Clone<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
    {
      GameObject source = original as GameObject ?? (original as Component).gameObject;
      var map = new Dictionary<Object, Object>();
      GameObject root = CloneTree(source, map);
      foreach (var pair in map)
        if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
      root.name = source.name + "(Clone)";
      root.transform.SetParentSilently(parent);
      if (place)
      {
        root.transform.position = position;
        root.transform.rotation = rotation;
      }
      Engine.RefreshTree(root);
      return (T)map[original];
    }

    static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
    {
      var go = new GameObject(source.name) { activeSelf = source.activeSelf };
      map[source] = go;
      map[source.transform] = go.transform;
      go.transform.CopyValues(source.transform);
      foreach (Component c in source.components)
      {
        if (c is Transform) continue;
        var copy = (Component)Activator.CreateInstance(c.GetType(), true);
        go.Attach(copy);
        map[c] = copy;
      }
      foreach (Transform child in source.transform)
        CloneTree(child.gameObject, map).transform.SetParentSilently(go.transform);
      return go;
    }

    /// <summary>Copies every instance field below Component; delegates are left as the constructor made them.</summary>
    static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
    {
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      // Private and unserialized fields are copied too, unlike Unity's Instantiate, which copies
      // only serialized fields and leaves the rest as the constructor set them.
      for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
        foreach (FieldInfo f in t.GetFields(flags))
          if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
            f.SetValue(to, Remap(f.GetValue(from), map));
    }

    /// <summary>References into the cloned hierarchy point to their clones; arrays and lists are copied.</summary>
    static object Remap(object value, Dictionary<Object, Object> map)
    {
      if (value is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
      if (value is Array a && a.Rank == 1)
      {
        var copy = (Array)a.Clone();
        for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
        return copy;
      }
      if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
      {
        var copy = (IList)Activator.CreateInstance(value.GetType());
        foreach (object e in list) copy.Add(Remap(e, map));
        return copy;
      }
      return value;
    }

    #endregion
  }
}
