// Stands in for Unity's engine runtime: Transform, the parent/child tree and position of a GameObject.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
  /// <summary>World position = parent world position + local position; rotation and scale are plain values.</summary>
  public class Transform : Component, IEnumerable
  {
    readonly List<Transform> _children = new List<Transform>();
    Transform _parent;
    Vector3 _euler;

    internal Transform()
    {
    }

    public Vector3 localPosition { get; set; }

    public Quaternion rotation { get; set; } = Quaternion.identity;

    public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

    public Vector3 position
    {
      get => _parent == null ? localPosition : _parent.position + localPosition;
      set => localPosition = _parent == null ? value : value - _parent.position;
    }

    public Transform parent
    {
      get => _parent;
      set => SetParent(value, true);
    }

    public int childCount => _children.Count;

    public Transform GetChild(int index) => _children[index];

    /// <summary>Enumerates a copy of the children, so the loop may reparent them.</summary>
    public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();

    public void SetParent(Transform parent, bool worldPositionStays)
    {
      Vector3 world = position;
      SetParentSilently(parent);
      if (worldPositionStays) position = world;
      Engine.RefreshTree(gameObject);
    }

    public void Translate(Vector3 translation) => position = position + translation;

    public void Rotate(Vector3 eulers)
    {
      _euler = _euler + eulers;
      rotation = Quaternion.Euler(_euler.x, _euler.y, _euler.z);
    }

    internal void SetParentSilently(Transform parent)
    {
      _parent?._children.Remove(this);
      _parent = parent;
      parent?._children.Add(this);
    }

    internal void CopyValues(Transform from)
    {
      localPosition = from.localPosition;
      rotation = from.rotation;
      localScale = from.localScale;
      _euler = from._euler;
    }
  }
}
