// Stands in for Unity's engine runtime: Renderer (draws nothing) and MaterialPropertyBlock.
using System.Collections.Generic;

namespace UnityEngine
{
  public class MaterialPropertyBlock
  {
    internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();

    public void SetFloat(string name, float value) => floats[name] = value;

    public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;
  }

  /// <summary>Keeps a sorting order and the values of the last property block set on it.</summary>
  public class Renderer : Component
  {
    Dictionary<string, float> _floats = new Dictionary<string, float>();

    public int sortingOrder { get; set; }

    public void GetPropertyBlock(MaterialPropertyBlock dest)
    {
      dest.floats.Clear();
      foreach (var pair in _floats) dest.floats[pair.Key] = pair.Value;
    }

    public void SetPropertyBlock(MaterialPropertyBlock properties) => _floats = new Dictionary<string, float>(properties.floats);
  }
}
