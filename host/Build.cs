using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the engine's scene files would hold: objects with their components, the fields a scene sets,
/// and blank placeholders for every other object field.
/// </summary>
public static class Build
{
  /// <summary>
  /// A new object, under parent when one is given.
  /// </summary>
  public static GameObject Obj(string name, Transform parent = null, bool active = true)
  {
    GameObject go = new GameObject(name);
    if (parent)
      go.transform.SetParent(parent, false);
    if (!active)
      go.SetActive(false);
    return go;
  }

  /// <summary>
  /// A new object holding T (and what T needs beside it on the same object).
  /// </summary>
  public static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component
  {
    return (T)Add(Obj(name, parent, active), typeof(T));
  }

  public static Component Add(GameObject go, Type type)
  {
    if (type == typeof(Transform))
      return go.transform;
    if (type.IsAbstract || type == typeof(tk2dBaseSprite))
      type = typeof(tk2dSprite);
    if (type == typeof(tk2dSpriteAnimator) && !go.GetComponent<tk2dBaseSprite>())
      go.AddComponent<tk2dSprite>();
    if ((type == typeof(UINavigator) || type == typeof(UIButton)) && !go.GetComponent<tk2dUIItem>())
      go.AddComponent<tk2dUIItem>();
    Component c = go.AddComponent(type);
    if (c is tk2dSpriteAnimator animator)
    {
      animator.Library = Clips.Library;
      animator.DefaultClip = "Default";
    }
    if (c is AudioSource source)
      source.clip = Clip(go.name, 1);
    return c;
  }

  /// <summary>
  /// A button that a navigator selects and Return clicks: its click calls method on target.
  /// </summary>
  public static UINavigator Button(string name, Transform parent, MonoBehaviour target, string method, int level = 0)
  {
    UINavigator nav = Make<UINavigator>(name, parent);
    nav.level = level;
    UIButton button = Add(nav.gameObject, typeof(UIButton)) as UIButton;
    button.onClick.Add(new EventDelegate(target, method));
    Make<tk2dTextMesh>(name, nav.transform).text = name.ToUpper();
    return nav;
  }

  /// <summary>
  /// Links navigators in a column (Up/Down) or a row (Left/Right), in the given order.
  /// </summary>
  public static void Column(params UINavigator[] navs)
  {
    for (int i = 0; i + 1 < navs.Length; i++)
    {
      navs[i].navDown = navs[i + 1];
      navs[i + 1].navUp = navs[i];
    }
  }

  public static void Row(params UINavigator[] navs)
  {
    for (int i = 0; i + 1 < navs.Length; i++)
    {
      navs[i].navRight = navs[i + 1];
      navs[i + 1].navLeft = navs[i];
    }
  }

  /// <summary>
  /// A text mesh showing text.
  /// </summary>
  public static tk2dTextMesh Text(string name, Transform parent, string text = "")
  {
    tk2dTextMesh mesh = Make<tk2dTextMesh>(name, parent);
    mesh.text = text;
    return mesh;
  }

  /// <summary>
  /// Makes go, with its placeholders unless fill is false, an asset to Instantiate; one that draws
  /// anything takes the palette when it is spawned.
  /// </summary>
  public static GameObject Prefab(GameObject go, bool fill = true)
  {
    if (fill)
      Fill(go);
    if (go.GetComponentsInChildren<Renderer>(true).Length > 0)
      go.AddComponent<PaletteSwapper>();
    Engine.MakePrefab(go);
    return go;
  }

  /// <summary>
  /// A silent clip of the given length.
  /// </summary>
  public static AudioClip Clip(string name, float seconds)
  {
    return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
  }

  /// <summary>
  /// A data file from the Data folder beside the program.
  /// </summary>
  public static TextAsset Data(string file)
  {
    TextAsset asset = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)));
    asset.name = Path.GetFileNameWithoutExtension(file);
    return asset;
  }

  #region Placeholders

  /// <summary>
  /// Gives every empty object field of every component under root a blank placeholder: a child object
  /// holding the field's type, filled the same way in turn. Links to the component's own type (a
  /// navigator's neighbours) stay empty.
  /// </summary>
  public static void Fill(GameObject root)
  {
    var queue = new Queue<(Component, int)>();
    foreach (Component c in root.GetComponentsInChildren<Component>(true))
      queue.Enqueue((c, 0));
    while (queue.Count > 0)
    {
      (Component c, int depth) = queue.Dequeue();
      if (c is Transform || depth > 3)
        continue;
      foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
      {
        object value = f.GetValue(c);
        Type t = f.FieldType;
        if (value is UnityEngine.Object o && o)
          continue;
        if ((value != null && !(value is UnityEngine.Object)) || t == c.GetType())
          continue;
        if (t == typeof(GameObject))
          f.SetValue(c, Obj(f.Name, c.transform));
        else if (typeof(Component).IsAssignableFrom(t))
        {
          Component p = Add(Obj(f.Name, c.transform), t);
          f.SetValue(c, p);
          queue.Enqueue((p, depth + 1));
        }
        else if (t == typeof(AnimationCurve))
          f.SetValue(c, new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
        else if (t == typeof(AudioClip))
          f.SetValue(c, Clip(f.Name, 1));
        else if (t.IsArray)
          f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
        else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
          f.SetValue(c, Activator.CreateInstance(t));
      }
    }
  }

  #endregion
}
