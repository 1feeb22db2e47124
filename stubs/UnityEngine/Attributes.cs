// Stands in for Unity's engine runtime: the inspector attributes the scripts carry, and RequireComponent.
using System;

namespace UnityEngine
{
  [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
  public abstract class PropertyAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
  public class HeaderAttribute : PropertyAttribute
  {
    public readonly string header;

    public HeaderAttribute(string header)
    {
      this.header = header;
    }
  }

  /// <summary>
  /// A component that AddComponent adds beside the one carrying this attribute.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
  public sealed class RequireComponent : Attribute
  {
    public readonly Type type;

    public RequireComponent(Type requiredComponent)
    {
      type = requiredComponent;
    }
  }
}
