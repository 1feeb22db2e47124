// Stands in for Unity's engine runtime: the inspector attributes the scripts carry.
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
}
