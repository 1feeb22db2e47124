// Stands in for UnityEngine.Vector2 and UnityEngine.Vector3.
using System;
using System.Globalization;

namespace UnityEngine
{
  public struct Vector2
  {
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
      this.x = x;
      this.y = y;
    }

    public static Vector2 up { get { return new Vector2(0f, 1f); } }
    public static Vector2 zero { get { return new Vector2(0f, 0f); } }

    public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
    public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }
  }

  public struct Vector3
  {
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y) : this(x, y, 0f) { }

    public Vector3(float x, float y, float z)
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
    public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

    /// <summary>
    /// Interpolates with t clamped to [0, 1].
    /// </summary>
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
      t = Mathf.Clamp(t, 0f, 1f);
      return a + (b - a) * t;
    }

    public static float Distance(Vector3 a, Vector3 b)
    {
      Vector3 d = a - b;
      return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }
  }
}
